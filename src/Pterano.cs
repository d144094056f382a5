/*
 * Declares Pterano as an Animal with an empty constructor; all behaviour comes from Animal.
 */
using UnityEngine;

public class Pterano : Animal
{
	public Pterano ()
	{
	}
}
