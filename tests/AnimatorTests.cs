using System;
using UnityEngine;
using Xunit;

// The decorative animators, each driven by its Update in a running level; most freeze while the level is paused.
public class AnimatorTests : WorldScene
{
	void Frozen(Func<object> read)
	{
		level.Pause();
		object before = read();
		Frames(5);
		Assert.Equal(before, read());
		level.UnPause();
	}

	static void Close(float expected, float actual)
	{
		Assert.Equal(expected, actual, 2);
	}

	[Theory]
	[InlineData("rotator")]
	[InlineData("clockWorkRotator")]
	[InlineData("RandomRotator")]
	[InlineData("RandomUniformScale")]
	[InlineData("sinusMover")]
	[InlineData("sinusMoverAdvanced")]
	[InlineData("sinusScaler")]
	[InlineData("pistonAnimator")]
	[InlineData("MaigoDiafragma")]
	[InlineData("MaigoRandomDiafragma")]
	[InlineData("bleepinglight")]
	[InlineData("WaterLightLevel")]
	[InlineData("lavaBurst")]
	[InlineData("FlyingBanner")]
	[InlineData("MaterialChanger")]
	public void AnimatorRunsAsItsUpdateDrivesIt(string kind)
	{
		BuildWorld(1);
		StartPlay("0-0");
		GameObject go = Make(kind, typeof(Level).Assembly.GetType(kind), typeof(MeshRenderer), typeof(Animation));
		Transform t = go.transform;
		GameObject child = new GameObject("child", typeof(Light), typeof(LensFlare), typeof(MeshRenderer));
		child.transform.parent = t;
		dynamic a = go.GetComponent(kind);
		if (a.GetType().GetField("target")?.FieldType == typeof(Transform))
			a.target = t;
		switch (kind) {
		case "rotator":
			a.YSpeed = 90;
			go.SetActive(true);
			Frames(10);
			Close(30, t.localEulerAngles.y);
			Frozen(() => t.localRotation);
			break;
		case "clockWorkRotator":
			a.rotationAxis = clockWorkRotator.RotationAxis.YAxis;
			a.rotationSpeed = 90;
			a.stepAngle = 10;
			a.stopTime = 1;
			go.SetActive(true);
			Frames(10);
			Close(12, t.localEulerAngles.y);
			break;
		case "RandomRotator":
			a.maxOffsetX = 40;
			a.minTimeBetweenRotations = a.maxTimeBetweenRotations = 1;
			a.minRotationTime = a.maxRotationTime = 0.5f;
			go.SetActive(true);
			Frames(36);
			Assert.True(t.localRotation.x != 0 && Quaternion.Angle(Quaternion.identity, t.localRotation) <= 40);
			Frozen(() => t.localRotation);
			a.DisableRotation();
			Frames(60);
			Assert.Equal(Quaternion.identity, t.localRotation);
			break;
		case "RandomUniformScale":
			a.minOffset = a.maxOffset = 1;
			a.minTimeBetweenScalations = a.maxTimeBetweenScalations = a.minScalationTime = a.maxScalationTime = a.minScalationWait = a.maxScalationWait = 0.5f;
			a.scaleY = true;
			go.SetActive(true);
			Frames(36);
			Assert.Equal(new Vector3(1, 2, 1), t.localScale);
			Frozen(() => t.localScale);
			Frames(30);
			Assert.Equal(Vector3.one, t.localScale);
			break;
		case "sinusMover":
		case "sinusMoverAdvanced":
			a.yAmplitude = 2;
			a.ySpeed = 90;
			if (kind == "sinusMoverAdvanced") {
				a.ySpeed = 45;
				a.yTimeOffset = 1;
			}
			go.SetActive(true);
			Frames(30);
			Close(2, t.localPosition.y);
			Frozen(() => t.localPosition);
			break;
		case "sinusScaler":
			a.SinusAmplitude = 0.5f;
			a.SinusSpeed = 90;
			go.SetActive(true);
			Frames(30);
			Close(1.5f, t.localScale.x);
			Frozen(() => t.localScale);
			break;
		case "pistonAnimator":
			a.yAmplitude = 1;
			a.ySpeed = 180;
			a.steamParticles = child;
			go.SetActive(true);
			Frames(30);
			Assert.False(child.activeSelf);
			Frames(16);
			Assert.True(child.activeSelf);
			Frozen(() => t.localPosition);
			break;
		case "MaigoDiafragma":
			a.Blades = new[] { new DiafragmaBlade { Blade = child.transform, initialZ = 10 } };
			a.ZOffset = 20;
			go.SetActive(true);
			Frames(1);
			Close(30, child.transform.localEulerAngles.z);
			break;
		case "MaigoRandomDiafragma":
			MaigoDiafragma iris = go.AddComponent<MaigoDiafragma>();
			iris.ZOffset = 50;
			a.target = iris;
			a.minOffset = a.maxOffset = 20;
			a.minTimeBetweenRotations = a.maxTimeBetweenRotations = a.minRotationTime = a.maxRotationTime = 0.5f;
			go.SetActive(true);
			Frames(32);
			Close(30, iris.ZOffset);
			Frozen(() => iris.ZOffset);
			Frames(20);
			Close(50, iris.ZOffset);
			break;
		case "bleepinglight":
			a.targetLight = child.GetComponent<Light>();
			a.onColor = Color.red;
			a.offLightColor = Color.black;
			a.bleepDuration = a.bleepInterval = 0.5f;
			go.SetActive(true);
			Frames(6);
			Assert.Equal(Color.black, child.GetComponent<Light>().color);
			Assert.False(child.GetComponent<LensFlare>().enabled);
			Frames(12);
			Assert.Equal(Color.red, child.GetComponent<Light>().color);
			Assert.True(child.GetComponent<LensFlare>().enabled);
			Frozen(() => child.GetComponent<Light>().color);
			break;
		case "WaterLightLevel":
			WaterPump pump = new GameObject("Pump", typeof(WaterPump)).GetComponent<WaterPump>();
			a.waterPump = pump;
			a.activeColor = Color.white;
			a.inactiveColor = Color.black;
			a.activeLevel = 0.5f;
			a.transitionRange = 0.25f;
			go.SetActive(true);
			Frames(1);
			Assert.Equal(Color.black, go.renderer.material.color);
			pump.targetMarkerLevel = 0.5f;
			pump.changeTargetLevel();
			Frames(16);
			Close(0.5f, go.renderer.material.color.g);
			break;
		case "lavaBurst":
			a.particles = child;
			a.animationDelay = 0.5f;
			go.SetActive(true);
			Frames(1);
			Assert.Equal(Vector3.zero, t.localScale);
			Assert.False(child.activeSelf || go.animation.isPlaying);
			Frames(15);
			Assert.True(go.animation.isPlaying);
			break;
		case "FlyingBanner":
			Material cloth = new Material();
			Camera projector = new GameObject("Projector", typeof(Camera)).GetComponent<Camera>();
			a.panel = child.transform;
			a.bannerMaterial = cloth;
			a.materialTiling = new Vector2(1, 1);
			a.BannerSize = new Vector2(3, 2);
			a.ProyectorCamera = projector;
			go.SetActive(true);
			Frames(1);
			Material shown = child.renderer.sharedMaterial;
			Assert.NotSame(cloth, shown);
			Assert.Equal(new Vector2(3, 2), shown.GetTextureScale("_Texture"));
			Camera copy = GameObject.Find("Proyector camera").GetComponent<Camera>();
			Assert.Same(shown.mainTexture, copy.targetTexture);
			projector.transform.position = new Vector3(1, 2, 3);
			Frames(1);
			Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
			break;
		case "MaterialChanger":
			Material glass = new Material();
			a.meshToChange = go.GetComponent<MeshRenderer>();
			go.renderer.sharedMaterials = new[] { new Material(), new Material() };
			go.SetActive(true);
			a.setMaterial(1, glass);
			Assert.Same(glass, go.renderer.sharedMaterials[1]);
			break;
		}
	}
}
