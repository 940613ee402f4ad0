using UnityEngine;

/// <summary>
/// A cat's outfit: the worn hat, glasses and shoes (-1 for none), which of each are unlocked, and the
/// cat's number (below 3 a cute cat, 6 and up a fluffy one).
/// </summary>
public class Cat
{
	public int catNo;
	public int currHat = -1, currGlasses = -1, currShoes = -1;
	public bool[] unlockedHats, unlockedGlasses, unlockedShoes;
}
