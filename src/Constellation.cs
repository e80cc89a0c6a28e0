/*
 * Draws a constellation's lines as editor gizmos and can rebuild its star objects. Each
 * ConstellationLine is an ordered list of points, and closed joins the last point back to the
 * first. GenerateConstellation clears the "stars" child and puts one StarPrefab copy there for
 * each point, pushed outward from referenceWorld.
 */
using UnityEngine;

public class Constellation : MonoBehaviour
{
    public float minStarOffset;
    public float maxStarOffset;
    public Transform referenceWorld;
    public Transform StarPrefab;
    public ConstellationLine[] lines;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrawGizmos()
    {
        
        Gizmos.color = Color.cyan;
        for (int i = 0; i < lines.Length; i++)
        {
            // A line with n points draws n-1 segments, so a line with a single point draws nothing
            // unless it is closed.
            for (int j = 0; j < lines[i].points.Length-1; j++)
            {
                Gizmos.DrawLine(lines[i].points[j].transform.position, lines[i].points[j + 1].transform.position);
            }
            if (lines[i].closed)
            {
                Gizmos.DrawLine(lines[i].points[lines[i].points.Length - 1].transform.position, lines[i].points[0].transform.position);
            }
        }
    }

    public void GenerateConstellation()
    {
        Transform parent = transform.FindChild("stars");
        // DestroyImmediate removes the child at once, so childCount drops on each pass and index 0
        // always names the next remaining child.
        while (parent.childCount>0)
        {
            DestroyImmediate(parent.GetChild(0).gameObject);
        }
        for (int i = 0; i < lines.Length; i++)
        {
            for (int j = 0; j < lines[i].points.Length; j++)
            {
                // The offset is measured from referenceWorld, and the star is placed back around it.
                Vector3 referenceCenter = lines[i].points[j].transform.position - referenceWorld.position;
                // Example: a point at (10,0,0) with referenceWorld at the origin and a random
                // offset of 5 gives a star at (15,0,0). A point exactly at referenceWorld has a
                // zero direction and gets no offset.
                Vector3 newPoint = referenceWorld.position + referenceCenter + (referenceCenter.normalized*Random.Range(minStarOffset, maxStarOffset));
                Transform star = (Transform)Instantiate(StarPrefab, newPoint, Quaternion.identity);
                star.parent = parent;
            }
        }
    }
}
[System.Serializable]
public class ConstellationLine
{
    public bool closed;
    public ConstellationPoint[] points;
}
