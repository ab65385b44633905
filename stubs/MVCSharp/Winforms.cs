// Stand-in for MVC#'s Windows Forms views (MVCSharp.Winforms): forms declared as views of a task.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MVCSharp.Core;
using MVCSharp.Core.Configuration;
using MVCSharp.Core.Configuration.Views;
using MVCSharp.Core.Views;

namespace MVCSharp.Winforms
{
	/// <summary>Declares a form as the view of that name in the task.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class WinformsViewAttribute : Attribute
	{
		public WinformsViewAttribute(Type taskType, string viewName)
		{
			TaskType = taskType;
			ViewName = viewName;
		}

		public Type TaskType { get; private set; }

		public string ViewName { get; private set; }

		/// <summary>Shown with ShowDialog.</summary>
		public bool ShowModal { get; set; }
	}

	/// <summary>Shows a task's views as forms, found by their [WinformsView] in the task's assembly.</summary>
	public class WinformsViewsManager : IViewsManager
	{
		readonly Dictionary<string, Form> views = new Dictionary<string, Form>();

		public static MVCConfiguration GetDefaultConfig()
		{
			return new MVCConfiguration { ViewsManagerType = typeof(WinformsViewsManager) };
		}

		public void ActivateView(ITask task, string viewName, Type controllerType)
		{
			Form form;
			if (views.TryGetValue(viewName, out form) && form.Visible)
			{
				form.Activate();
				return;
			}
			foreach (Type type in task.GetType().Assembly.GetTypes())
			{
				WinformsViewAttribute declared = (WinformsViewAttribute)Attribute.GetCustomAttribute(type, typeof(WinformsViewAttribute));
				if (declared == null || declared.TaskType != task.GetType() || declared.ViewName != viewName)
					continue;
				form = (Form)Activator.CreateInstance(type);
				IView view = (IView)form;
				IController controller = (IController)Activator.CreateInstance(controllerType);
				controller.Task = task;
				controller.View = view;
				view.ViewName = viewName;
				view.Controller = controller;
				views[viewName] = form;
				if (declared.ShowModal)
					form.ShowDialog();
				else
					form.Show();
				return;
			}
			throw new ViewInfoNotFoundException(viewName);
		}
	}
}
