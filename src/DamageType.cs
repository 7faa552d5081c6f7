/// <summary>
/// Damage kinds for a monster's normal and rage attacks, read from the monster table by name.
/// </summary>
public enum DamageType
{
    Physical, Magic, Both
}
