/// <summary>
/// Usable item kinds; None is 0, so Exp_A-Exp_C are 1-3.
/// </summary>
public enum UseItemType
{
    None, Exp_A, Exp_B, Exp_C
}
