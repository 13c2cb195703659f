using UnityEngine;

/// <summary>
/// CharacterState is used by ThirdPersonCharacter script to control the animations, it thus has to sync as well.
/// </summary>
public enum PickupCharacterState
{
    /// <summary>
    /// Same members in the same order as CharacterState, so values 0 to 4 line up.
    /// </summary>
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping,
}
