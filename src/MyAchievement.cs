/*
 * Unlocks the first-reinforce achievement through Play Game Services, only when a player is signed
 * in.
 */
using Prime31;

public static class MyAchievement
{
    public static void UnlockFirstMonsterReinforce()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.unlockAchievement("first_monster_reinforce");
        }
    }
}
