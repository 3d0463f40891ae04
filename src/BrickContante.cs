/*
 * Integer codes for brick kinds, held as constants on a plain class rather than a MonoBehaviour,
 * so they are read as BrickContante.NAME without any scene object.
 */
using UnityEngine;

public class BrickContante {

	/// <summary>
	/// BRICK_ONE_A and BRICK_TYPE_ONE share the value 1, so a comparison can't tell them apart; the
	/// other codes run from 1 to 19.
	/// </summary>
	public const int BRICK_ONE_A = 1;
	public const int BRICK_TYPE_ONE = 1;
	public const int BRICK_TYPE_TWO = 2;
	public const int BRICK_TYPE_THREE = 3;
	public const int BRICK_TYPE_FOUR = 4;
	public const int BRICK_TYPE_FIVE = 5;
	public const int BRICK_TYPE_SIX = 6;
	public const int BRICK_TYPE_SEVEN = 7;
	public const int BRICK_TYPE_EIGHT = 8;
	public const int BRICK_TYPE_NINE = 9;
	public const int BRICK_TYPE_TEN = 10;
	public const int BRICK_TYPE_ELEVEN = 11;
	public const int BRICK_TYPE_TWELVE = 12;
	public const int BRICK_TYPE_THIRTEEN = 13;
	public const int BRICK_TYPE_FOURTEEN = 14;
	public const int BRICK_TYPE_FIFTEEN = 15;
	public const int BRICK_TYPE_TWO_A = 16;
	public const int BRICK_TYPE_TWO_B = 17;
	public const int BRICK_TYPE_NINE_FANG = 18;
	public const int BRICK_TYPE_A = 19;

}
