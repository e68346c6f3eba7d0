using UnityEngine;
using System.Collections;


public class CFX_ShurikenThreadFix : MonoBehaviour
{
	// Delay particle simulation by 1 frame so that shuriken particle systems ticked from multithreaded jobs start up correctly.
	
	private ParticleSystem[] systems;
	
	void OnEnable()
	{
        systems = GetComponentsInChildren<ParticleSystem>();	
        foreach(ParticleSystem ps in systems)
		{
			// Emission stays off on the first frame, so nothing is emitted before WaitFrame turns
			// it back on.
			ps.enableEmission = false;
		}
		StartCoroutine( "WaitFrame" );
    }
    
    
    
    IEnumerator WaitFrame()
	{
		yield return null;
		
		foreach(ParticleSystem ps in systems)
		{ 
			
			ps.enableEmission = true;
			ps.Play(true);
		}
    }    

}
