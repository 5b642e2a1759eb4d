/*
 * Declares ChangeColor, which takes an int number.
 */
using UnityEngine;

public interface IDifficultyUI {
    void ChangeColor (int number);
}
