using UnityEngine;

namespace FrameEvent
{
	/// <summary>
	/// Keeps one instance of T for the whole run: the first copy survives every scene load, a later
	/// copy destroys its own GameObject.
	/// </summary>
	public abstract class MonoSingletonDontDestroy<T> : MonoBehaviour where T : MonoSingletonDontDestroy<T>
	{
		private static T m_instance;

		protected virtual void Awake()
		{
			if (m_instance != null && m_instance != this)
			{
				Destroy(gameObject);
				return;
			}
			m_instance = (T)this;
			DontDestroyOnLoad(gameObject);
			Init();
		}

		public virtual bool Init()
		{
			return true;
		}
	}
}
