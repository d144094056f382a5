/*
 * Declares Diplo as an Animal with an empty constructor; all behaviour comes from Animal.
 */
using UnityEngine;

public class Diplo : Animal
{
	public Diplo ()
	{
	}
}
