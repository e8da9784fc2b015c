// Stand-in for the PureMVC framework (single core): a facade holding proxies and mediators by name,
// and notifications delivered to each interested mediator in the order they were registered.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
	public interface INotification
	{
		string Name { get; }
		object Body { get; }
	}

	public interface IProxy
	{
		string ProxyName { get; }
	}

	public interface IMediator
	{
		string MediatorName { get; }
		IList<string> ListNotificationInterests();
		void HandleNotification(INotification notification);
		void OnRegister();
	}

	public interface IFacade
	{
		void RegisterProxy(IProxy proxy);
		IProxy RetrieveProxy(string proxyName);
		void RegisterMediator(IMediator mediator);
		IMediator RetrieveMediator(string mediatorName);
		void SendNotification(string notificationName, object body = null);
	}
}

namespace PureMVC.Patterns
{
	using PureMVC.Interfaces;

	public class Notification : INotification
	{
		public Notification(string name, object body)
		{
			Name = name;
			Body = body;
		}

		public string Name { get; private set; }
		public object Body { get; private set; }
	}

	public class Facade : IFacade
	{
		// The application's facade: the one that notifiers talk to.
		protected static IFacade instance;
		readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();
		readonly List<IMediator> mediators = new List<IMediator>();
		readonly Dictionary<IMediator, IList<string>> interests = new Dictionary<IMediator, IList<string>>();

		protected Facade()
		{
			instance = this;
		}

		internal static IFacade Current { get { return instance; } }

		/// <summary>
		/// Unlike PureMVC, which then calls the proxy's OnRegister, this stub only stores the
		/// proxy.
		/// </summary>
		public void RegisterProxy(IProxy proxy)
		{
			proxies[proxy.ProxyName] = proxy;
		}

		public IProxy RetrieveProxy(string proxyName)
		{
			IProxy proxy;
			proxies.TryGetValue(proxyName, out proxy);
			return proxy;
		}

		public void RegisterMediator(IMediator mediator)
		{
			if (RetrieveMediator(mediator.MediatorName) != null) return;
			mediators.Add(mediator);
			interests[mediator] = mediator.ListNotificationInterests();
			mediator.OnRegister();
		}

		public IMediator RetrieveMediator(string mediatorName)
		{
			return mediators.Find(m => m.MediatorName == mediatorName);
		}

		/// <summary>
		/// Only mediators hear notifications in this stub, while PureMVC also runs any command
		/// registered for the name.
		/// </summary>
		public void SendNotification(string notificationName, object body = null)
		{
			var note = new Notification(notificationName, body);
			foreach (IMediator m in mediators.ToArray())
			{
				if (interests[m].Contains(notificationName)) m.HandleNotification(note);
			}
		}
	}

	public class Notifier
	{
		/// <summary>
		/// This is null until a facade is built, so sending before then throws here, while
		/// PureMVC's facade instance makes a default facade when none exists.
		/// </summary>
		protected IFacade Facade { get { return PureMVC.Patterns.Facade.Current; } }

		public void SendNotification(string notificationName, object body = null)
		{
			Facade.SendNotification(notificationName, body);
		}
	}

	public class Proxy : Notifier, IProxy
	{
		public const string NAME = "Proxy";

		public Proxy(string proxyName)
		{
			ProxyName = proxyName;
		}

		public string ProxyName { get; private set; }
	}

	public class Mediator : Notifier, IMediator
	{
		public const string NAME = "Mediator";

		public Mediator(string mediatorName, object viewComponent)
		{
			MediatorName = mediatorName;
			ViewComponent = viewComponent;
		}

		public string MediatorName { get; private set; }
		public object ViewComponent { get; set; }

		public virtual IList<string> ListNotificationInterests()
		{
			return new List<string>();
		}

		public virtual void HandleNotification(INotification notification)
		{
		}

		public virtual void OnRegister()
		{
		}
	}
}
