/// <summary>
/// Every value gets a count in BlockMonster.color_type_sum.
/// </summary>
public enum ColorType
{
    Red, Green, Blue, White, Black, Grey
}
