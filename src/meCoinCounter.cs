/*
 * Static per-level tally of coins and tips that drives the HUD star bar and star count.
 * InitiateStarScores loads three ascending star thresholds from LevelConfigure and must run before
 * coins change, because bar and star math index those thresholds. Each coin change clamps the
 * total at zero and then recomputes the bar position and the stars shown.
 */
using UnityEngine;

public class MeCoinCounter
{
    /// <summary>
    /// Width of one bar segment: coins up to the first threshold fill 0..0.25, each later gap fills
    /// another 0.25, and past the third the bar keeps growing from 0.75.
    /// </summary>
    static float starGridSize = 0.25f;
    static int LevelCoinScore = 0;
    static int LevelTipsScore = 0;
    static float[] StarScorePoints;
    public static int starsEarned = 0;

   
	/// <summary>
	/// Tips clamp at zero like coins but never touch the bar.
	/// </summary>
	public static void IncrementTipsScore(int Tips)
	{
        
		LevelTipsScore+=Tips;
		if (LevelTipsScore < 0)
			LevelTipsScore = 0;
	}

    public static void resetCoins()
    {
        LevelCoinScore = 0;
        SetCoinstoProgressBar(LevelCoinScore);
    }

    public static int getCurrentTips()
    {
        return LevelTipsScore;
    }
    public static int getCurrentCoins()
    {  
        return LevelCoinScore;
    }

    public static void IncrementCoinScore(int Coins)
    {    
        LevelCoinScore+=Coins;
		if (LevelCoinScore < 0)
			LevelCoinScore = 0;

        SetCoinstoProgressBar(LevelCoinScore);

    }

    public static void InitiateStarScores()
    {
        StarScorePoints = new float[3];
        StarScorePoints[0] = LevelConfigure.getInstance.OneStarCoinsValue;
        StarScorePoints[1] = LevelConfigure.getInstance.TwoStarCoinsValue;
        StarScorePoints[2] = LevelConfigure.getInstance.ThreeStarCoinsValue;
    }

    public static float GetGoalValue(int stars)
    {
        return StarScorePoints[(stars)];
    }

    /// <summary>
    /// Scans from the top threshold down, and reaching a threshold exactly counts; with 100/200/300
    /// and 250 coins it returns 2.
    /// </summary>
    public static int GetStarsValue()
    {
        for (int i = 2; i >= 0; i--)
        {
            if (LevelCoinScore >= StarScorePoints[i])
            {
                return (i + 1);
            }
        }
        return 0;
    }
    public static void SetUIstars()
    {
        if (UIRoot.root != null)
        {
            UIRoot.root.hud.ingameHud.SetStarsObtained(GetStarsValue());
        }
    }

    static void SetCoinstoProgressBar(float coins)
    {
        if (coins == 0)
        {
            if (UIRoot.root != null)
            {
                UIRoot.root.hud.ingameHud.SetStarProgress(0);
            }
            SetUIstars();
            return;
        }
        float xForImage = 0;
        // Strict > sends a total equal to a threshold into the lower segment, which ends at the
        // same bar value; with 100/200/300 and 150 coins, i is 0 and x = 50*(0.25/100)+0.25 =
        // 0.375.
        for (int i = 2; i >= 0; i--)
        {
            if (coins > StarScorePoints[i])
            {
                // Holds the zero-based segment index, not the count GetStarsValue returns.
                starsEarned = i;
                if (i == 2)
                {
                    // Past the top threshold the previous gap sets the scale, so 350 coins with
                    // 100/200/300 gives 50*0.0025+0.75 = 0.875.
                    xForImage = (coins - StarScorePoints[i]) * (starGridSize / (StarScorePoints[i] - StarScorePoints[i-1]));
                    xForImage += (starGridSize * (i + 1));
                    break;
                }
                else
                {
                    xForImage = (coins - StarScorePoints[i]) * (starGridSize / (StarScorePoints[i + 1] - StarScorePoints[i]));
                    xForImage += (starGridSize * (i + 1));
                    break;
                }
            }
        }
        // The loop finds nothing at or below the first threshold, so the bar scales from zero; 50
        // of 100 gives 0.125.
        if (coins <= StarScorePoints[0])
        {
            xForImage = coins * (starGridSize / StarScorePoints[0]);
        }
        if (UIRoot.root != null)
        {
            UIRoot.root.hud.ingameHud.SetStarProgress(xForImage);
        }
        SetUIstars();
    }
   
}
