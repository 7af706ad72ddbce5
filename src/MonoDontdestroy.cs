/*
 * An empty MonoBehaviour singleton whose Init only forwards to the base Init.
 */
using UnityEngine;
using FrameEvent;
using LitJson;

public class MonoDontdestroy : MonoSingletonDontDestroy<MonoDontdestroy>
{
	public MonoDontdestroy() {}
	
	private void Start()
	{
		
	}
	
	public override bool Init()
	{
		return base.Init();
	}
}
