/// <summary>
/// Stage reward kinds in value order 0-8: gold tiers, exp tiers, monster, item, block.
/// </summary>
public enum RewardItemType
{
    Gold_A, Gold_B, Gold_C, Exp_A, Exp_B, Exp_C, Monster, Item, Block
}
