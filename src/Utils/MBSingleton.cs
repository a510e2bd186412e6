using UnityEngine;

namespace Utils
{
	/// <summary>
	/// MonoBehaviour singleton: the first instance lives on across scene loads and any later one
	/// destroys its own object.
	/// </summary>
	public class MBSingleton<T> : MonoBehaviour where T : MBSingleton<T>
	{
		private static T s_instance;

		/// <summary>
		/// Finds the instance in the loaded objects when none has woken yet; null when there is none.
		/// </summary>
		public static T Get
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = FindObjectOfType<T>();
				}
				return s_instance;
			}
		}

		public static bool Exists
		{
			get { return Get != null; }
		}

		protected virtual void Awake()
		{
			if (Get != this)
			{
				Destroy(gameObject);
				return;
			}
			DontDestroyOnLoad(gameObject);
		}
	}
}
