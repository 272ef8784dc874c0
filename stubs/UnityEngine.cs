// A stand-in for the Unity engine, which cannot run here: it holds only what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

	public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
}

public struct Color
{
	public static Color green;
}

public static class Debug
{
	/// <summary>
	/// Draws nothing here; Unity draws the ray in the Scene view.
	/// </summary>
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Mathf
{
	public static float Pow(float f, float p) => (float) Math.Pow(f, p);

	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

public static class Time
{
	public static float deltaTime, time;
}

// The mouse is a device: whoever plays the engine sets it, and the time, before each frame.
public static class Input
{
	private static bool held, pressed;
	private static float mouseX, mouseY;

	public static void SetMouse(bool leftButton, float x, float y)
	{
		pressed = leftButton && !held;
		held = leftButton;
		(mouseX, mouseY) = (x, y);
	}

	public static bool GetMouseButton(int button) => button == 0 && held;

	public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

	/// <summary>
	/// Any name other than "Mouse X" gives the Y value here; Unity throws for an axis that is not
	/// set up.
	/// </summary>
	public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : mouseY;
}

public class GameObject
{
	private readonly List<Component> components = new();
	public readonly Transform transform = new();

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Transform
{
	/// <summary>
	/// Fixed here; in Unity, up follows the transform's rotation.
	/// </summary>
	public Vector3 up = new Vector3(0, 1, 0);
}

public class Component
{
	public GameObject gameObject;

	public Transform transform => gameObject.transform;

	public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Mesh
{
	public Vector3[] vertices;
	public Vector2[] uv;
	public int[] triangles;

	/// <summary>
	/// Empty here; Unity recomputes the normals from the triangles.
	/// </summary>
	public void RecalculateNormals() { }
}

public class MeshFilter : Component
{
	public Mesh mesh;
}

public class ParticleEmitter : Component
{
	public bool emit;
}

public class WaitForSeconds
{
	public readonly float seconds;

	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class MonoBehaviour : Component
{
	private readonly List<(IEnumerator routine, float due)> coroutines = new();

	public void StartCoroutine(IEnumerator routine) => Resume(routine);

	// Whoever plays the engine calls this after each frame's Update.
	public void ResumeCoroutines()
	{
		var due = coroutines.FindAll(c => c.due <= Time.time);
		coroutines.RemoveAll(c => c.due <= Time.time);
		foreach (var c in due) Resume(c.routine);
	}

	// Runs the routine up to its next yield; a WaitForSeconds holds it back that long.
	private void Resume(IEnumerator routine)
	{
		if (routine.MoveNext()) coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}
}
