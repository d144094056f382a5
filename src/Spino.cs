/*
 * Declares Spino as an Animal with an empty constructor; all behaviour comes from Animal.
 */
using UnityEngine;

public class Spino : Animal
{
	public Spino ()
	{
	}
}
