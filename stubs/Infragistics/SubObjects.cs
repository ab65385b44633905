// Stands in for the object model base of Infragistics.Shared: disposable objects, sub-objects with a key that
// report their property changes (PropChangeInfo chains a change to the one that triggered it).
using System;

namespace Infragistics.Shared
{
	public abstract class DisposableObject : IDisposable
	{
		public void Dispose()
		{
			this.OnDispose();
		}

		protected virtual void OnDispose()
		{
		}
	}

	public class PropChangeInfo
	{
		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.Source = source;
			this.PropId = propId;
			this.Trigger = trigger;
		}

		public object Source { get; private set; }
		public object PropId { get; private set; }
		private PropChangeInfo Trigger { get; set; }

		// The first source down the chain of the given type.
		public object FindSource(Type type)
		{
			for (PropChangeInfo info = this; info != null; info = info.Trigger)
				if (type.IsInstanceOfType(info.Source))
					return info.Source;
			return null;
		}

		// The change down the chain that started it, or the first one whose PropId is propId.
		public PropChangeInfo FindTrigger(object propId)
		{
			PropChangeInfo info = this;
			while (info.Trigger != null && (propId == null || !object.Equals(info.PropId, propId)))
				info = info.Trigger;
			return info;
		}
	}

	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	public abstract class SubObjectBase
	{
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		protected void NotifyPropChange(object propId, PropChangeInfo trigger)
		{
			if (this.SubObjectPropChanged != null)
				this.SubObjectPropChanged(new PropChangeInfo(this, propId, trigger));
		}
	}

	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		public virtual string Key { get; set; }

		public override string ToString()
		{
			return this.Key;
		}
	}
}
