using CommonServiceLocator;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Base of the objects that receive their service locator after construction. OnInjected runs
	/// once, when a locator is first assigned.
	/// </summary>
	public class Injectable : IServiceLocatorProvider
	{
		private IServiceLocator _serviceLocator;
		private bool _isInjected;

		public virtual IServiceLocator ServiceLocator
		{
			get { return _serviceLocator; }
			set
			{
				_serviceLocator = value;

				if (value != null && !_isInjected)
				{
					_isInjected = true;
					OnInjected();
				}
			}
		}

		/// <summary>
		/// Runs once the service locator has been assigned for the first time.
		/// </summary>
		protected virtual void OnInjected()
		{
		}
	}
}
