// Plays the engine's part: builds the game objects, starts them, then runs frames of 1/60 s with
// the left button held for 4 s, the mouse moved right from 1 s to 2 s, then released for 2 s.
using System;
using System.Linq;
using UnityEngine;

Flame flame = new GameObject().AddComponent<Flame>();
flame.gameObject.AddComponent<MeshFilter>();
flame.gameObject.AddComponent<ParticleEmitter>();
Flame2 flame2 = new GameObject().AddComponent<Flame2>();
flame2.startFire = new GameObject().AddComponent<ParticleEmitter>();
flame2.secondFire = new GameObject().AddComponent<ParticleEmitter>();
flame2.thirdFire = new GameObject().AddComponent<ParticleEmitter>();
flame2.blackSmoke = new GameObject().AddComponent<ParticleEmitter>();
flame.Start();
Mesh mesh = flame.GetComponent<MeshFilter>().mesh;
Console.WriteLine("vertices: " + string.Join(" ", mesh.vertices.Select(v => $"({v.x} {v.y} {v.z})")));
Console.WriteLine("triangles: " + string.Join(" ", mesh.triangles));

for (int frame = 1; frame <= 360; frame++)
{
	Input.SetMouse(frame <= 240, frame > 60 && frame <= 120 ? 1 : 0, 0);
	Time.deltaTime = 1f / 60;
	Time.time += Time.deltaTime;
	flame.Update();
	flame2.Update();
	flame2.ResumeCoroutines();
	if (frame % 30 > 0) continue;
	Vector3[] ring = mesh.vertices[..flame.iterations];
	Console.WriteLine($"{Time.time:0.0} s  z: {string.Join(" ", ring.Select(v => $"{v.z:0.00}"))}  x: "
		+ $"{string.Join(" ", ring.Select(v => $"{v.x:0.00}"))}  emits: {flame.particleEmitter.emit}  Flame2: "
		+ $"{flame2.startFire.emit} {flame2.secondFire.emit} {flame2.thirdFire.emit} smoke {flame2.blackSmoke.emit}");
}
