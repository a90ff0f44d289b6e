/*
 * Places its object once, in Awake, at one of nine screen anchor points from ScreenPlacement,
 * shifted by the inspector offsets; this class does not recompute the position afterwards.
 */
using UnityEngine;

public class GlobalButtonPlacement : MonoBehaviour {

		public enum SnapPoint {center,bottomCenter,topCenter,leftCenter,rightCenter,bottomLeft,bottomRight,topLeft,topRight};
		
		public SnapPoint snapPoint;
		
		public float xOffset;
		
		public float yOffset;
		
		public float zOffset;
		
		private void Awake(){
				transform.position = Point();
		}
		
		/// <summary>
		/// Every SnapPoint value has a case, so the zero start value is returned only if snapPoint
		/// holds a number outside the enum. Example: topRight with xOffset -1, yOffset -0.5 and
		/// zOffset 0 gives ScreenPlacement.topRight + (-1, -0.5, 0).
		/// </summary>
		private Vector3 Point(){	
				Vector3 point = Vector3.zero;
			
				switch (snapPoint) {
				case SnapPoint.center:
						point = ScreenPlacement.center;
						break;
			
				case SnapPoint.bottomCenter:
						point = ScreenPlacement.bottomCenter;
						break;
			
				case SnapPoint.topCenter:
						point = ScreenPlacement.topCenter;
						break;
			
				case SnapPoint.leftCenter:
						point = ScreenPlacement.leftCenter;
						break;
			
				case SnapPoint.rightCenter:
						point = ScreenPlacement.rightCenter;
						break;
			
				case SnapPoint.bottomLeft:
						point = ScreenPlacement.bottomLeft;
						break;
			
				case SnapPoint.bottomRight:
						point = ScreenPlacement.bottomRight;
						break;
			
				case SnapPoint.topLeft:
						point = ScreenPlacement.topLeft;
						break;
			
				case SnapPoint.topRight:
						point = ScreenPlacement.topRight;
						break;
				}
			
				return point + new Vector3(xOffset,yOffset,zOffset);
		}
}
