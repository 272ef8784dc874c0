/*
 * Builds a two-row strip mesh once in Start, which must run first since it creates the mesh Update
 * reads, then each frame stretches the strip forward while the left mouse button is held and bends
 * it with mouse movement.
 */
using UnityEngine;

public class Flame : MonoBehaviour
{
	public int iterations;
	public float lineWidth;
	public float flameLength;
	public float tipSpeed;
	public float spurtSpeed;

	private Mesh flameMesh;

    public Flame()
	{
		iterations = 8;
		lineWidth = 0.5f;
		flameLength = 20f;
		tipSpeed = 1f;
		spurtSpeed = 5f;
	}

	public virtual void Start()
	{
        int i;
        flameMesh = new Mesh();
		GetComponent<MeshFilter>().mesh = flameMesh;
		Vector3[] vertices = new Vector3[2*iterations];
		Vector2[] uvs = new Vector2[2*iterations];
		int[] triangles = new int[6*(iterations - 1)];
		for (i = 0; i < iterations; i++)
		{
			float floatIterator = i;
            float floatMaxIterations = iterations;
			// The float copies avoid integer division; with iterations 8 and flameLength 20 the
			// rows sit at z 0, 2.5 and so on up to 17.5.
			vertices[i] = new Vector3(- lineWidth, 0, floatIterator / floatMaxIterations * flameLength);
			vertices[i + iterations] = new Vector3(lineWidth, 0, floatIterator / floatMaxIterations * flameLength);
		}
		for (i = 0; i < 2*(iterations - 1); i++)
		{
			int indexToSet = i*3;
			// The first iterations-1 triangles give half = 0 and the rest give half = 1. For half = 1
			// the first and last slots swap, so both halves of each quad keep the same winding.
			int quad = WrapInt(i,iterations - 1);
			int half = (i - quad)/(iterations - 1);
			// With iterations 8, i 2 gives triangle 2, 3, 10 and i 9 gives 11, 10, 3, together
			// covering the quad between vertices 2, 3, 10 and 11.
			triangles[indexToSet + half*2] = quad + half;
			triangles[indexToSet + 1] = quad + 1 + half*(iterations - 1);
			triangles[indexToSet + 2 - half*2] = quad + iterations + half;
		}
			
		for (i = 0; i < vertices.Length; i++)uvs[i] = new Vector2(vertices[i].x,vertices[i].z);
			
			flameMesh.vertices = vertices;
			flameMesh.uv = uvs;
			flameMesh.triangles = triangles;
			flameMesh.RecalculateNormals();
		}

		public virtual void Update()
		{
			// The vertices getter returns a copy, so edits only show once the array is assigned
			// back after the loop.
			Vector3[] vertices = flameMesh.vertices;
            for (int vertexIndex = 0; vertexIndex < vertices.Length; vertexIndex++)
			{
				Debug.DrawRay(vertices[vertexIndex],transform.up*5,Color.green);
				particleEmitter.emit = Input.GetMouseButton(0);
				float tap = (Input.GetMouseButton(0))?1:0;
				float idx = WrapInt(vertexIndex,iterations);
				// The target depth is flameLength*(1-0.8^idx), and zero while the button is up;
				// for idx 7 and length 20 it is about 15.8, so farther vertices reach further.
				vertices[vertexIndex].z = Mathf.Lerp(vertices[vertexIndex].z,flameLength*(1-Mathf.Pow(0.8f,idx)) * tap,Time.deltaTime * spurtSpeed);
				vertices[vertexIndex].x = vertices[vertexIndex].x - Input.GetAxis("Mouse X") * 0.02f * tipSpeed;
				vertices[vertexIndex].y = vertices[vertexIndex].y - Input.GetAxis("Mouse Y") * 0.02f * tipSpeed;
				// Mathf.Lerp clamps t to 1, so a large rate snaps x and y straight back to rest.
				float ease = (vertices[vertexIndex].z != 0)?Time.deltaTime * tipSpeed / vertices[vertexIndex].z:1;
				// Dividing by z makes farther vertices ease back more slowly.
				vertices[vertexIndex].x = Mathf.Lerp(vertices[vertexIndex].x,(vertexIndex < iterations)?-lineWidth:lineWidth,ease);
				vertices[vertexIndex].y = Mathf.Lerp(vertices[vertexIndex].y,0,ease);
			}
			flameMesh.vertices = vertices;
	}

	public virtual int WrapInt(int theInt, int maxValue)
	{
		// Subtracts maxValue once, so it wraps only inputs below twice maxValue; WrapInt(9, 8) is
		// 1.
		return (theInt < maxValue)?theInt:(theInt - maxValue);
	}
}
