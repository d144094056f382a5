/*
 * Declares Stego as an Animal with an empty constructor; all behaviour comes from Animal.
 */
using UnityEngine;

public class Stego : Animal
{
	public Stego ()
	{
	}
}
