// Stand-in for MVC#'s core (MVCSharp.Core): controllers, views and tasks, as GenerationsQBSync uses them.
using System;
using MVCSharp.Core.Tasks;

namespace MVCSharp.Core
{
	public interface IController
	{
		ITask Task { get; set; }

		IView View { get; set; }
	}

	public interface IView
	{
		string ViewName { get; set; }

		IController Controller { get; set; }
	}

	public interface ITask
	{
		Navigator Navigator { get; set; }

		void OnStart(object param);
	}

	/// <summary>A task: a set of views, each declared by a constant holding its name and marked [IPoint].</summary>
	public abstract class TaskBase : ITask
	{
		public Navigator Navigator { get; set; }

		public virtual void OnStart(object param)
		{
		}
	}

	public class ControllerBase<TTask, TView> : IController
		where TTask : class, ITask
		where TView : class
	{
		public virtual TTask Task { get; set; }

		public virtual TView View { get; set; }

		ITask IController.Task
		{
			get { return Task; }
			set { Task = (TTask)value; }
		}

		IView IController.View
		{
			get { return View as IView; }
			set { View = value as TView; }
		}
	}
}

namespace MVCSharp.Core.Configuration
{
	/// <summary>Which views manager shows the views.</summary>
	public class MVCConfiguration
	{
		public Type ViewsManagerType { get; set; }
	}
}

namespace MVCSharp.Core.Configuration.Views
{
	public class ViewInfoNotFoundException : Exception
	{
		public ViewInfoNotFoundException(string viewName)
			: base("No view named '" + viewName + "' is declared.")
		{
		}
	}
}

namespace MVCSharp.Core.Views
{
	public interface IViewsManager
	{
		/// <summary>Shows the view of that name for the task, creating it with its controller unless it is open.</summary>
		void ActivateView(ITask task, string viewName, Type controllerType);
	}
}
