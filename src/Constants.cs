using UnityEngine;

public class Constants  {

	/// <summary>
	/// Both shape values are used as sprite array indexes.
	/// </summary>
	public static int SHAPE_ROUND = 0;
	public static int SHAPE_SQUARE = 1;
}
