/*
 * Numbers every daily task kind from 0 up to notask at 28, and ranks task tiers from None to Epic.
 */
using UnityEngine;
/// <summary>
/// The values are written out, so reordering the members leaves each name's number unchanged.
/// </summary>
public enum DailyTaskName : int
{
    customerServed=0,
    serveDadi=1,
    serveAunty=2,
    serverFYC=3,
    serveRahul=4,
    serveSardar=5,
    serveAnna=6,
    serveMarry=7,
    collectTip=8,
    serveDrink=9,
    earnStars=10,
    earn3Stars=11,
    playNorthan=12,
    playSouthern=13,
    playCoastal=14,
    playIndoChina=15,
    useFastPriya=16,
    useGuaranteedTip=17,
    useCookingBoost=18,
    usePremiumItem=19,
    useHeadStart=20,
    useDoubleTip=21,
    burnNoItem=22,
    trashNoItem=23,
    readRecipe=24,
    replayLevel=25,
    useWarming=26,
    upgradeDone=27,
    notask = 28
}

public enum TaskType : int
{
    None = 0,
    Common = 1,
    Rare = 2,
    Epic = 3
}
