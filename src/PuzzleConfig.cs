/*
 * Stores one global puzzle speed and maps it to a multiplier, from 1 for normal down to 0.65 for
 * superSlow.
 */
using UnityEngine;

public class PuzzleConfig {
	private static PuzzleGameSpeed speed = PuzzleGameSpeed.normal;
	
	public static PuzzleGameSpeed PuzzleSpeed{
		get{return speed;}
		set{speed=value;}
	}
	
	public static float GameSpeed {
		get {
			switch(speed){
				case PuzzleGameSpeed.normal:
					return 1;
				case PuzzleGameSpeed.slow:
					return .9f;
				case PuzzleGameSpeed.verySlow:
					return .78f;
				case PuzzleGameSpeed.superSlow:
					return .65f;
				// Only reached by a value outside the four named ones, which then gives 1.
				default:
					return 1;
			}	
		}
	}
	
	public enum PuzzleGameSpeed{
		normal,
		slow,
		verySlow,
		superSlow
	}

}
