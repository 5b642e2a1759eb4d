/*
 * Declares TurnOn and TurnOff; UIEveryplay implements them for the replay setting.
 */
using UnityEngine;

public interface ISwitchable
{
    void TurnOn();
    void TurnOff();

}
