/*
 * Declares Velo as an Animal with an empty constructor; all behaviour comes from Animal.
 */
using UnityEngine;

public class Velo : Animal
{
	public Velo ()
	{
	}
}
