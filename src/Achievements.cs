/*
 * A plain class with only an empty constructor and no data.
 */
using UnityEngine;

public class Achievements  {
	

	public Achievements()
    {
	}
}
