/// <summary>
/// Defines four named states: patrol, hunt, attack and die.
/// </summary>
public enum States
{
    patrol,
    hunt,
    attack,
    die,
}
