/*
 * Stops this particle system whenever the combo ends, listening to Excitement's end event only
 * while enabled.
 */
using UnityEngine;

public class ExcitementParticle : MonoBehaviour 
{	
	ParticleSystem thisParticle;

	void Awake()
	{
		thisParticle = GetComponent<ParticleSystem>();
	}

	void OnEnable()
	{
		Excitement.theEndExcitementEvent += Disappear;
	}

	void OnDisable()
	{
		Excitement.theEndExcitementEvent -= Disappear;
	}

	void Disappear()
	{
		thisParticle.Stop();
	}	
}
