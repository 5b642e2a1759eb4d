/*
 * Declares ChangeImage, which takes an int number.
 */
using UnityEngine;

public interface IStars
{
    void ChangeImage(int number);
}
