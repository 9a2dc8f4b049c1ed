using KnodSequences;

/// <summary>
/// Named pool of Knod sequence effects (UI sounds).
/// </summary>
public class KnodSequenceEffectPool : HelloSequenceEffectPool<KnodSequencePlayer>
{
}
