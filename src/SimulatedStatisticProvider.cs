using UnityEngine;

public class SimulatedStatisticProvider : IStatisticService
{
    /// <summary>
    /// With 10 endings, 100 × 0.972^10 ≈ 75.3. This is then jittered by up to ±0.5% and clamped to
    /// 0–100.
    /// </summary>
    const float BASE_PERCENTAGE = 0.972f;

    // función de base elevada al número de finales desbloqueados
    // Approx = 100 × (0.972^ending_unlocked_amount)
    public float PlayersEndingsUnlockedPercentage(int endingsUnlocked) 
        => 100 * Mathf.Clamp01(Mathf.Pow(BASE_PERCENTAGE, endingsUnlocked) * (1 + (Random.value - 0.5f) * 0.01f));
}
