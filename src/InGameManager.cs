/*
 * A static count shared by all scripts; Engine.Clear leaves it as is.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour
{
    public static int enemyLivesCount;
}
