using UnityEngine;

public class Constants  {

	/// <summary>
	/// Left at the default 0. Both shape values are used as sprite array indexes.
	/// </summary>
	public static int SHAPE_ROUND;
	public static int SHAPE_SQUARE = 1;
}
