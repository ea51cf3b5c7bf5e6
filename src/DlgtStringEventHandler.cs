using System;
using Boo.Lang;

namespace CompilerGenerated
{
	/// <summary>
	/// The UnityScript compiler's wrapper of a method that takes and returns a string, so it can be
	/// held and called as an ICallable.
	/// </summary>
	[Serializable]
	public sealed class DlgtStringEventHandler : ICallable
	{
		private readonly Func<string, string> method;

		public DlgtStringEventHandler(Func<string, string> method)
		{
			this.method = method;
		}

		public object Call(object[] args)
		{
			return method((string)args[0]);
		}
	}
}
