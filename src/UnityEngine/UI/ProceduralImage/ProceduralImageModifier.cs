using UnityEngine;

namespace UnityEngine.UI.ProceduralImage
{
	/// <summary>
	/// This is a base class to allow other components to change the shape of the procedural image.
	/// </summary>
	[DisallowMultipleComponent]
	public abstract class ProceduralImageModifier : MonoBehaviour
	{
		/// <summary>
		/// Calculates the radius modificators of the edges of a given a rectangle. Clockwise: upper right, lower right, upper left, lower left
		/// </summary>
		public abstract Vector4 CalculateRadius(Rect imageRect);
	}
}
