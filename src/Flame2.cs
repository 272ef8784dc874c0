/*
 * Stages four particle emitters on a left click: each press starts a coroutine that turns them on
 * one after another with the set delays, and every frame the button is up starts another that
 * turns the three fires off at once and the black smoke off after blackSmokeDelay.
 */
using System.Collections;
using UnityEngine;

public class Flame2 : MonoBehaviour
{
	public float secondFireDelay;
	public float thirdFireDelay;
	public float blackSmokeDelay;
	public ParticleEmitter blackSmoke;
	public ParticleEmitter thirdFire;
	public ParticleEmitter secondFire;
	public ParticleEmitter startFire;

    public Flame2()
	{
		secondFireDelay = 1f;
		thirdFireDelay = 1f;
		blackSmokeDelay = 1f;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0)) StartCoroutine(StartFire());
		if (!Input.GetMouseButton(0)) StartCoroutine(StopFire());
	}

	public virtual IEnumerator StartFire()
	{
		startFire.emit = true;
		yield return new WaitForSeconds(secondFireDelay);
		secondFire.emit = true;
		yield return new WaitForSeconds(thirdFireDelay);
		thirdFire.emit = true;
		yield return new WaitForSeconds(blackSmokeDelay);
		blackSmoke.emit = true;
	}

	public virtual IEnumerator StopFire()
	{
		startFire.emit = false;
		secondFire.emit = false;
		thirdFire.emit = false;
		yield return new WaitForSeconds(blackSmokeDelay);
		blackSmoke.emit = false;
	}
}
