/*
 * Builds sequence trees from scratch and checks how they play. The trees cover a delay parent with
 * a name-ordered chain, random and incremental choices, a player running on unscaled time, a
 * trigger with a click wait, and an effect pool. Add makes each node a child of another node.
 * Delay, Activate and Message then fill in a delay, an object to activate, or a Ping sent to a
 * Counter. A tree's root is built inactive and activated only once all its children and fields are
 * set.
 */
using System;
using System.Linq;
using CalmefenSequences;
using KnodSequences;
using UnityEngine;
using Xunit;

public class SequencerTests
{
	public class Counter : MonoBehaviour
	{
		/// <summary>
		/// Counts the Ping messages that a MessageSequence sends to it.
		/// </summary>
		public int count;
		void Ping() { count++; }
	}

	static T Add<T>(Component pParent, string pName) where T : Component
	{
		GameObject node = new GameObject(pName);
		// Only a root starts inactive. Children start active and wake when the root is activated,
		// after the test has set their fields.
		node.SetActive(pParent != null);
		if (pParent != null) node.transform.parent = pParent.transform;
		return node.AddComponent<T>();
	}

	static DelaySequence Delay(Component pParent, string pName, float pDelay)
	{
		DelaySequence delay = Add<DelaySequence>(pParent, pName);
		delay.delay = pDelay;
		return delay;
	}

	static void Activate(Component pParent, string pName, GameObject pTarget)
	{
		Add<ActivateObjectsSequence>(pParent, pName).objectsToActivate = new[] { pTarget };
	}

	static void Message(Component pParent, string pName, Counter pTarget)
	{
		MessageSequence message = Add<MessageSequence>(pParent, pName);
		message.target = pTarget.gameObject;
		message.message = "Ping";
	}

	[Fact]
	public void ChildrenFollowTheirParentAndAChainPlaysInNameOrder()
	{
		GameHost host = TestGame.Start();
		GameObject x = new GameObject("X"), y = new GameObject("Y");
		CalmefenSequencePlayer player = Add<CalmefenSequencePlayer>(null, "Effect");
		DelaySequence parent = Delay(player, "1 Parent", 0.5f);
		// The chain's children are created out of name order ("2 Y" before "1 Wait"), so the chain
		// order checked below must come from the names.
		ChainSequence chain = Add<ChainSequence>(parent, "2 Chain");
		Activate(chain, "2 Y", y);
		Delay(chain, "1 Wait", 0.3f);
		Activate(parent, "1 X", x);
		Delay(parent, "3 Pause", 0.2f);
		player.gameObject.SetActive(true);

		// The parent's 0.5 s delay starts its children together. The chain waits 0.3 s before Y,
		// so Y plays at 0.8, while "3 Pause" ends at 0.7, which makes 0.8 the length.
		Assert.Equal(new[] { "1 Parent@0", "1 X@0.5", "2 Chain@0.5", "1 Wait@0.5", "3 Pause@0.5", "2 Y@0.8" },
			parent.BuildTimeline().Select(p => p.sequence.name + "@" + Math.Round(p.time, 2)));
		Assert.Equal(0.8f, parent.RecursiveLength(), 3);

		player.Play();
		// At 0.4 s nothing has run. At 0.6 s X is active but Y waits until 0.8 s, and by 0.9 s the
		// player has finished.
		host.Wait(0.4f);
		Assert.False(x.activeSelf || y.activeSelf);
		host.Wait(0.2f);
		Assert.True(x.activeSelf);
		Assert.False(y.activeSelf);
		Assert.True(player.isPlaying);
		host.Wait(0.3f);
		Assert.True(y.activeSelf);
		Assert.False(player.isPlaying);
	}

	[Fact]
	public void RandomPlaysOneChildAndIncrementalStepsThroughThemUntilARest()
	{
		GameHost host = TestGame.Start();
		Counter[] counters = Enumerable.Range(0, 3).Select(i => new GameObject("Target" + i).AddComponent<Counter>()).ToArray();
		RandomSequence random = Add<RandomSequence>(null, "Random");
		IncrementalSequence incremental = Add<IncrementalSequence>(null, "Incremental");
		incremental.id = Guid.NewGuid().ToString();
		// Steps are added from 2 down to 0, so their play order has to follow the names and not
		// the order they were added.
		for (int i = 2; i >= 0; i--)
		{
			Message(incremental, "Step" + i, counters[i]);
			Message(random, "Pick" + i, counters[i]);
		}
		random.gameObject.SetActive(true);
		incremental.gameObject.SetActive(true);

		// Forty plays of the random sequence send forty Pings in all, and each target is picked at
		// least once.
		for (int i = 0; i < 40; i++)
		{
			random.Play();
			host.Frame();
		}
		Assert.Equal(40, counters.Sum(p => p.count));
		Assert.All(counters, p => Assert.True(p.count > 0));

		// Each play moves one step on in name order and stays on the last step, so 2 plays twice.
		// After 1.1 s without a play, it starts at step 0 again.
		foreach (int step in new[] { 0, 1, 2, 2 })
		{
			int before = counters[step].count;
			incremental.Play();
			host.Frame();
			Assert.Equal(before + 1, counters[step].count);
		}
		host.Wait(1.1f);
		int first = counters[0].count;
		incremental.Play();
		// No frame runs here, so the Ping has to be sent within Play itself.
		Assert.Equal(first + 1, counters[0].count);
	}

	[Fact]
	public void APlayerPlaysItsSequenceOnUnscaledTimeWhileTheGameIsPaused()
	{
		GameHost host = TestGame.Start();
		GameObject x = new GameObject("X");
		Renderer renderer = new GameObject("Renderer").AddComponent<MeshRenderer>();
		KnodSequencePlayer player = Add<KnodSequencePlayer>(null, "Stars");
		DelaySequence wait = Delay(player, "1 Wait", 0.5f);
		Add<EnableRenderersSequence>(wait, "Show").renderersToEnable = new[] { renderer };
		Activate(player, "2 X", x);
		player.gameObject.SetActive(true);

		// Time scale is 0, yet the delay runs out after 0.5 real seconds: X is active at once, and
		// the renderer turns on between 0.3 s and 0.6 s.
		Time.timeScale = 0f;
		player.Play();
		host.Wait(0.3f);
		Assert.True(x.activeSelf);
		Assert.False(renderer.enabled);
		Assert.True(player.isPlaying);
		host.Wait(0.3f);
		Assert.True(renderer.enabled);
		Assert.False(player.isPlaying);
	}

	[Fact]
	public void ATriggerPlaysASequenceThatWaitsForAClickUnlessItIsStopped()
	{
		GameHost host = TestGame.Start();
		GameObject x = new GameObject("X");
		BoxCollider trigger = Add<BoxCollider>(null, "Trigger");
		trigger.isTrigger = true;
		CalmefenSequencePlayer player = Add<CalmefenSequencePlayer>(trigger, "Sequence");
		Activate(Add<WaitForClickSequence>(player, "Click"), "X", x);
		trigger.gameObject.AddComponent<SequenceTrigger>();
		trigger.gameObject.SetActive(true);
		// enter sends OnTriggerEnter and lets half a second pass; click holds the left mouse
		// button down for one frame.
		Action enter = () => { trigger.gameObject.SendMessage("OnTriggerEnter", trigger); host.Wait(0.5f); };
		Action click = () => { Input.SetMouseButton(0, true); host.Frame(); Input.SetMouseButton(0, false); host.Wait(0.1f); };

		enter();
		Assert.True(player.isPlaying);
		// A paused player ignores the click. After the trigger is entered again, the sequence
		// waits for a click once more, and that click activates X and ends it.
		player.Pause();
		click();
		Assert.False(x.activeSelf);
		enter();
		Assert.False(x.activeSelf);
		click();
		Assert.True(x.activeSelf);
		Assert.False(player.isPlaying);
	}

	[Fact]
	public void EffectSequencesFromAPoolChangeTheirTargets()
	{
		GameHost host = TestGame.Start();
		KnodSequencePlayer prefab = Add<KnodSequencePlayer>(null, "Effect");
		Renderer target = Add<MeshRenderer>(prefab, "Target");
		target.enabled = false;
		Activate(prefab, "1 Objects", Add<BoxCollider>(prefab, "Shown").gameObject);
		Add<EnableRenderersSequence>(prefab, "2 Renderers").renderersToEnable = new[] { target };
		SetPositionSequence position = Add<SetPositionSequence>(prefab, "3 Position");
		position.target = target.transform;
		position.local = true;
		position.position = Vector3.up;
		Delay(prefab, "4 Wait", 1f);
		// The prefab is registered as a resource and stays in the scene, and the pool hands out
		// copies of it.
		Host.RegisterResource("Effects/Pop", prefab.gameObject);
		prefab.gameObject.SetActive(true);
		KnodSequenceEffectPool pool = ScriptableObject.CreateInstance<KnodSequenceEffectPool>();
		pool.prefab = prefab.gameObject;

		// The copy is placed at forward, so its Target, set to local up, ends at forward + up,
		// while the prefab's own renderer stays off.
		KnodSequencePlayer effect = pool.PlayEffectAt(Vector3.forward);
		host.Frame();
		Transform copy = effect.transform.Find("Target");
		Assert.True(effect.transform.Find("Shown").gameObject.activeSelf);
		Assert.True(copy.GetComponent<Renderer>().enabled);
		Assert.False(target.enabled);
		Assert.Equal(Vector3.forward + Vector3.up, copy.position);
		// A second call while the first copy is playing gets another copy. Once the 1 s wait has
		// ended, the first copy is handed out again.
		Assert.NotSame(effect, pool.PlayEffectAt(Vector3.zero));

		host.Wait(1.1f);
		Assert.False(effect.isPlaying);
		Assert.Same(effect, pool.PlayEffectAt(Vector3.zero));
	}
}
