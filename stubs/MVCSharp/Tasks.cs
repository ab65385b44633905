// Stand-in for MVC#'s tasks (MVCSharp.Core.Tasks): navigation between a task's views, and task start.
using System;
using System.Reflection;
using MVCSharp.Core.Configuration;
using MVCSharp.Core.Configuration.Views;
using MVCSharp.Core.Views;

namespace MVCSharp.Core.Tasks
{
	/// <summary>Declares, on a task's constant, a view of that name and the controller type that drives it.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class IPointAttribute : Attribute
	{
		public IPointAttribute(Type controllerType, bool navigationTarget)
		{
			ControllerType = controllerType;
		}

		public Type ControllerType { get; private set; }
	}

	public class Navigator
	{
		readonly ITask task;
		readonly IViewsManager viewsManager;

		public Navigator(ITask task, IViewsManager viewsManager)
		{
			this.task = task;
			this.viewsManager = viewsManager;
		}

		public void Navigate(string viewName)
		{
			foreach (FieldInfo field in task.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				IPointAttribute point = (IPointAttribute)Attribute.GetCustomAttribute(field, typeof(IPointAttribute));
				if (point != null && viewName == (string)field.GetValue(null))
				{
					viewsManager.ActivateView(task, viewName, point.ControllerType);
					return;
				}
			}
			throw new ViewInfoNotFoundException(viewName);
		}
	}

	public class TasksManager
	{
		readonly MVCConfiguration configuration;

		public TasksManager(MVCConfiguration configuration)
		{
			this.configuration = configuration;
		}

		public ITask StartTask(Type taskType)
		{
			return StartTask(taskType, null);
		}

		public ITask StartTask(Type taskType, object param)
		{
			ITask task = (ITask)Activator.CreateInstance(taskType);
			task.Navigator = new Navigator(task, (IViewsManager)Activator.CreateInstance(configuration.ViewsManagerType));
			task.OnStart(param);
			return task;
		}
	}
}
