using UnityEngine;
using System.Collections;

// Disables emission on all child particle systems for the first frame, then re-enables and replays them.
// It does not need to be attached to the system that has the problem, only a parent of it.
public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;

	void Awake()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		
		//Disable Emission
		foreach (ParticleSystem ps in systems)
		{
			ParticleSystem.EmissionModule em = ps.emission;
			em.enabled = false;
		}
		
		// Yielding null resumes the coroutine on the next frame, so emission stays off for exactly
		// one frame.
		StartCoroutine("WaitFrame");
	}


	IEnumerator WaitFrame()
	{
		yield return null;

		//Enable Emission
		foreach (ParticleSystem ps in systems)
		{
			ParticleSystem.EmissionModule em = ps.emission;
			em.enabled = true;
            // Passing true also replays nested child systems.
            ps.Play(true); // With Children
        }
	}
}
