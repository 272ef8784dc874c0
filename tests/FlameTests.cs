using System;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's mouse and time, run one at a time.
public class FlameTests
{
	private readonly Flame flame = new GameObject().AddComponent<Flame>();
	private readonly Flame2 flame2 = new GameObject().AddComponent<Flame2>();

	// Builds the game objects as a scene would, and starts them.
	public FlameTests()
	{
		Input.SetMouse(false, 0, 0);
		flame.gameObject.AddComponent<MeshFilter>();
		flame.gameObject.AddComponent<ParticleEmitter>();
		flame2.startFire = new GameObject().AddComponent<ParticleEmitter>();
		flame2.secondFire = new GameObject().AddComponent<ParticleEmitter>();
		flame2.thirdFire = new GameObject().AddComponent<ParticleEmitter>();
		flame2.blackSmoke = new GameObject().AddComponent<ParticleEmitter>();
		flame.Start();
	}

	private Vector3[] Vertices => flame.GetComponent<MeshFilter>().mesh.vertices;

	private bool[] Emitting => new[] { flame2.startFire.emit, flame2.secondFire.emit, flame2.thirdFire.emit, flame2.blackSmoke.emit };

	// Plays the engine at 60 frames a second: the mouse and the time, Update, then the coroutines.
	private void Play(float seconds, bool button, float mouseX = 0, float mouseY = 0)
	{
		for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
		{
			Input.SetMouse(button, mouseX, mouseY);
			Time.deltaTime = 1f / 60;
			Time.time += Time.deltaTime;
			flame.Update();
			flame2.Update();
			flame2.ResumeCoroutines();
		}
	}

	[Fact]
	public void StartBuildsTheStrip()
	{
		Mesh mesh = flame.GetComponent<MeshFilter>().mesh;
		Assert.Equal(16, mesh.vertices.Length);
		for (int i = 0; i < 16; i++)
		{
			Assert.Equal(new Vector3(i < 8 ? -0.5f : 0.5f, 0, i % 8 / 8f * 20), mesh.vertices[i]);
			Assert.Equal(new Vector2(mesh.vertices[i].x, mesh.vertices[i].z), mesh.uv[i]);
		}
		Assert.Equal(42, mesh.triangles.Length);
		Assert.Equal(new[] { 0, 1, 8 }, mesh.triangles[0..3]);
		Assert.Equal(new[] { 9, 8, 1 }, mesh.triangles[21..24]);
	}

	[Fact]
	public void UpdateSpurtsWhileHeldAndPullsBackOnRelease()
	{
		Play(3, true);
		for (int i = 0; i < 16; i++) Assert.Equal(20 * (1 - Math.Pow(0.8, i % 8)), Vertices[i].z, 0.01);
		Assert.True(flame.particleEmitter.emit);
		Play(3, false);
		for (int i = 0; i < 16; i++) Assert.Equal(0, Vertices[i].z, 0.01);
		Assert.False(flame.particleEmitter.emit);
	}

	[Fact]
	public void MouseBendsTheFlame()
	{
		Play(0.5f, true, 1, 2);
		// Both rows move against the axes, twice as far for Mouse Y, keeping their width; the tip lags most.
		Vector3[] v = Vertices;
		for (int i = 0; i < 8; i++)
		{
			Assert.Equal(v[i].y, v[i].x + v[i + 8].x, 0.0001);
			Assert.Equal(1, v[i + 8].x - v[i].x, 0.0001);
			Assert.Equal(v[i].y, v[i + 8].y);
			if (i == 0) Assert.Equal(0, v[i].y);
			else Assert.InRange(v[i].y, -1.2f, v[i - 1].y - 0.0001f);
		}
		float tip = v[7].y;
		Play(0.5f, true);
		Assert.InRange(Vertices[7].y, tip + 0.0001f, 0);
		// Paused: ring 0 stays at rest.
		Time.deltaTime = 0;
		flame.Update();
		Assert.Equal(-0.5f, Vertices[0].x);
	}

	[Fact]
	public void Flame2SwitchesOnInStagesOnAPress()
	{
		for (int stage = 0; stage < 4; stage++)
		{
			Play(stage == 0 ? 0.5f : 1, true);
			Assert.Equal(new[] { true, stage > 0, stage > 1, stage > 2 }, Emitting);
		}
	}

	[Fact]
	public void Flame2StopsOnReleaseWithTheSmokeLast()
	{
		Play(4, true);
		Play(1f / 60, false);
		Assert.Equal(new[] { false, false, false, true }, Emitting);
		Play(0.9f, false);
		Assert.True(flame2.blackSmoke.emit);
		Play(0.2f, false);
		Assert.False(flame2.blackSmoke.emit);
	}
}
