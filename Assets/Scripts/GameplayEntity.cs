/*
 * An empty LevelResetComponent subtype with only a parameterless constructor.
 */
using UnityEngine;

public class GameplayEntity : LevelResetComponent
{
    public GameplayEntity()
    { }
}
