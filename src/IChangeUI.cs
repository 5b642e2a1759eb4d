/*
 * Declares a single parameterless ChangeUI call.
 */
using UnityEngine;

public interface IChangeUI
{
    void ChangeUI();
}
