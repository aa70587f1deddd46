/*
 * At start, copies the renderer's shared material into a private instance with the chosen render
 * queue, and destroys that copy with this component.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue = 3000;
	
	private Material mMat;
	
	// Use this for initialization
	void Start ()
	{		
		Renderer renderComponent = GetComponent<Renderer>();
		if(renderComponent == null) {
			ParticleSystem particle = this.GetComponent<ParticleSystem>();				
			if(particle != null) {
				renderComponent = particle.GetComponent<Renderer>();
			}
		}
		if(renderComponent != null)
		{
			// Working on a copy leaves other objects that share the material on their own queue.
			mMat = new Material(renderComponent.sharedMaterial);
			mMat.renderQueue = renderQueue;
			renderComponent.material = mMat;
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnDestroy()
	{
		if(mMat != null)
			Destroy(mMat);
	}
}
