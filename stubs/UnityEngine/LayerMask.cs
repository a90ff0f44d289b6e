// Stand-in for Unity's LayerMask: a layer bit mask as an int, and layer names by number (the table the engine fills from the project settings).
namespace UnityEngine
{
	public struct LayerMask
	{
		internal static string[] LayerNames = NewTable();

		int m_Mask;

		static string[] NewTable()
		{
			string[] names = new string[32];
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[9] = "ClimbUpDown";
			return names;
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		// The number of the layer with that name, or -1.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < LayerNames.Length; i++)
				if (LayerNames[i] == layerName) return i;
			return -1;
		}
	}
}
