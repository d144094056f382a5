/*
 * Declares Trex as an Animal with an empty constructor; all behaviour comes from Animal.
 */
using UnityEngine;
using Myfarm2013;

public class Trex : Animal
{
	public Trex ()
	{
	}
}
