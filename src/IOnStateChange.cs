/*
 * Declares five parameterless callbacks: OnAway, OnClose, OnVisible, OnOut and OnInvisible.
 */
using UnityEngine;

public interface IOnStateChange
{
    void OnAway();
    void OnClose();
    void OnVisible();
    void OnOut();
    void OnInvisible();
}
