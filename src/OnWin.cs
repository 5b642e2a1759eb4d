/*
 * Holds win details passed to onPlayerWin handlers; ProgressManager reads only difficutly.
 */
using UnityEngine;

public class OnWin
{

    public int difficutly;
    public int stars;
    public int sceneBuildIndex;
    public int sceneID;
    public int attmepts;
}
