using CalmefenSequences;

/// <summary>
/// Named pool of Calmefen sequence effects (explosions, dust, one-shot sounds).
/// </summary>
public class CalmefenSequenceEffectPool : HelloSequenceEffectPool<CalmefenSequencePlayer>
{
}
