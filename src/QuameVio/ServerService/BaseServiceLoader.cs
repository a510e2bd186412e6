using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace QuameVio.ServerService
{
	/// <summary>
	/// Hands out the game's services: every other component on the loader's object and its
	/// children, and the plain services added to it. It lives on across scene loads.
	/// </summary>
	public class BaseServiceLoader : MBSingleton<BaseServiceLoader>
	{
		private List<object> m_plainServices = new List<object>();

		/// <summary>
		/// Runs once every object of the scene is awake, so all services are there.
		/// </summary>
		protected virtual void Start()
		{
			foreach (IAutoInitService service in gameObject.GetComponentsInChildren<IAutoInitService>(true))
			{
				service.InitService();
			}
		}

		/// <summary>
		/// Registers a service that is not a component, initialising it at once when it asks for
		/// that.
		/// </summary>
		protected void AddService(IService service)
		{
			m_plainServices.Add(service);

			IAutoInitService autoInitService = service as IAutoInitService;
			if (autoInitService != null)
			{
				autoInitService.InitService();
			}
		}

		private IEnumerable<object> Services()
		{
			foreach (MonoBehaviour service in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (service != this)
				{
					yield return service;
				}
			}
			foreach (object service in m_plainServices)
			{
				yield return service;
			}
		}

		/// <summary>
		/// The first registered service of type T; default(T) when there is none.
		/// </summary>
		public T GetService<T>()
		{
			foreach (object service in Services())
			{
				if (service is T)
				{
					return (T)service;
				}
			}
			return default(T);
		}

		public bool ServiceExists<T>()
		{
			foreach (object service in Services())
			{
				if (service is T)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// This loader as the game's own loader class; null when it is not one.
		/// </summary>
		public T GetAs<T>() where T : BaseServiceLoader
		{
			return this as T;
		}
	}
}
