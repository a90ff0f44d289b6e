// Stand-ins for Unity's inspector attributes the scripts carry; they mean nothing without an editor.
using System;

namespace UnityEngine
{
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
}
