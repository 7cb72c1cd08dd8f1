/*
 * Empty overridable reset hooks; Level overrides ResetState to rebuild itself.
 */
using UnityEngine;

public class LevelResetComponent : MonoBehaviour
{
    public virtual void ResetState()
    {
    }
    public virtual void PostResetState()
    {
    }
}
