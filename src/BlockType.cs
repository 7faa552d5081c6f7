/// <summary>
/// Three kinds of block; BMInventory uses each value as an index into its block counters.
/// </summary>
public enum BlockType
{
    Normal, Metal, Jewel
}
