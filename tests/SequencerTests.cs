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
		public int count;

		void Ping()
		{
			count++;
		}
	}

	/// <summary>
	/// A sequence object under pParent, inactive until its root is switched on, as a scene holds it.
	/// </summary>
	static T Add<T>(Component pParent, string pName) where T : Component
	{
		GameObject node = new GameObject(pName);
		if (pParent != null)
		{
			node.transform.parent = pParent.transform;
		}
		else
		{
			node.SetActive(false);
		}
		return node.AddComponent<T>();
	}

	static DelaySequence Delay(Component pParent, string pName, float pDelay)
	{
		DelaySequence delay = Add<DelaySequence>(pParent, pName);
		delay.delay = pDelay;
		return delay;
	}

	static ActivateObjectsSequence Activate(Component pParent, string pName, GameObject pTarget)
	{
		ActivateObjectsSequence activate = Add<ActivateObjectsSequence>(pParent, pName);
		activate.objectsToActivate = new[] { pTarget };
		return activate;
	}

	static MessageSequence Message(Component pParent, string pName, Counter pTarget)
	{
		MessageSequence message = Add<MessageSequence>(pParent, pName);
		message.target = pTarget.gameObject;
		message.message = "Ping";
		return message;
	}

	[Fact]
	public void ChildrenFollowTheirParentAndAChainPlaysInNameOrder()
	{
		GameHost host = TestGame.Start();
		GameObject x = new GameObject("X"), y = new GameObject("Y");
		CalmefenSequencePlayer player = Add<CalmefenSequencePlayer>(null, "Effect");
		DelaySequence parent = Delay(player, "1 Parent", 0.5f);
		ChainSequence chain = Add<ChainSequence>(parent, "2 Chain");
		Activate(chain, "2 Y", y);
		Delay(chain, "1 Wait", 0.3f);
		Activate(parent, "1 X", x);
		player.gameObject.SetActive(true);

		Assert.Equal(new[] { "1 Parent@0", "1 X@0.5", "2 Chain@0.5", "1 Wait@0.5", "2 Y@0.8" },
			parent.BuildTimeline().Select(p => p.sequence.name + "@" + Math.Round(p.time, 2)));
		Assert.Equal(0.8f, parent.RecursiveLength(), 3);

		player.Play();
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
		for (int i = 0; i < 2; i++)
		{
			Message(random, "Random" + i, counters[i]);
		}
		for (int i = 2; i >= 0; i--)
		{
			Message(incremental, "Step" + i, counters[i]);
		}
		random.gameObject.SetActive(true);
		incremental.gameObject.SetActive(true);

		for (int i = 0; i < 40; i++)
		{
			random.Play();
			host.Frame();
		}
		Assert.Equal(40, counters[0].count + counters[1].count);
		Assert.True(counters[0].count > 0 && counters[1].count > 0);

		int[] before = counters.Select(p => p.count).ToArray();
		foreach (int expected in new[] { 0, 1, 2, 2 })
		{
			incremental.Play();
			host.Frame();
			Assert.Equal(++before[expected], counters[expected].count);
		}
		host.Wait(1.1f);
		incremental.Play();
		Assert.Equal(before[0] + 1, counters[0].count);
	}

	[Fact]
	public void StopCancelsTheRestOfTheSequence()
	{
		GameHost host = TestGame.Start();
		GameObject x = new GameObject("X");
		KnodSequencePlayer player = Add<KnodSequencePlayer>(null, "Effect");
		ChainSequence chain = Add<ChainSequence>(player, "Chain");
		Delay(chain, "1 Wait", 0.5f);
		Activate(chain, "2 X", x);
		player.gameObject.SetActive(true);

		bool completed = false;
		chain.Play(() => completed = true);
		host.Wait(0.2f);
		chain.Stop();
		host.Wait(1f);
		Assert.False(x.activeSelf);
		Assert.False(completed);

		player.Play();
		host.Wait(0.2f);
		player.Pause();
		host.Wait(1f);
		Assert.False(x.activeSelf);
		Assert.False(player.isPlaying);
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
	public void SequenceTriggerAndWaitForClickStartTheirEffects()
	{
		GameHost host = TestGame.Start();
		GameObject x = new GameObject("X");
		BoxCollider trigger = Add<BoxCollider>(null, "Trigger");
		trigger.isTrigger = true;
		CalmefenSequencePlayer player = Add<CalmefenSequencePlayer>(trigger, "Sequence");
		Activate(Add<WaitForClickSequence>(player, "Click"), "X", x);
		trigger.gameObject.AddComponent<SequenceTrigger>();
		trigger.gameObject.SetActive(true);

		trigger.gameObject.SendMessage("OnTriggerEnter", new GameObject("Runner").AddComponent<BoxCollider>());
		host.Wait(0.5f);
		Assert.True(player.isPlaying);
		Assert.False(x.activeSelf);
		Input.SetMouseButton(0, true);
		host.Frame();
		Input.SetMouseButton(0, false);
		host.Wait(0.1f);
		Assert.True(x.activeSelf);
		Assert.False(player.isPlaying);
	}

	[Fact]
	public void EffectSequencesFromAPoolChangeTheirTargets()
	{
		GameHost host = TestGame.Start();
		KnodSequencePlayer prefab = Add<KnodSequencePlayer>(null, "Effect");
		GameObject target = new GameObject("Target");
		target.transform.parent = prefab.transform;
		Renderer renderer = target.AddComponent<MeshRenderer>();
		AudioSource audio = target.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.clip = new AudioClip { length = 1f };
		Animator animator = target.AddComponent<Animator>();
		ParticleSystem particles = Add<ParticleSystem>(target.transform, "Particles");
		particles.duration = 0.5f;
		GameObject shown = new GameObject("Shown");
		shown.transform.parent = prefab.transform;
		Activate(prefab, "1 Objects", shown);
		Add<EnableRenderersSequence>(prefab, "2 Renderers").renderersToEnable = new[] { renderer };
		SetPositionSequence position = Add<SetPositionSequence>(prefab, "3 Position");
		position.target = target.transform;
		position.local = true;
		position.position = Vector3.up;
		Add<SoundSequence>(prefab, "4 Sound").targetAudioSource = audio;
		Add<ParticleSequence>(prefab, "5 Particles").targetParticleSystem = particles;
		AnimatorTriggerSequence trigger = Add<AnimatorTriggerSequence>(prefab, "6 Animator");
		trigger.targetAnimator = animator;
		trigger.trigger = "Pop";
		Host.RegisterResource("Effects/Pop", prefab.gameObject);
		prefab.gameObject.SetActive(true);
		KnodSequenceEffectPool pool = ScriptableObject.CreateInstance<KnodSequenceEffectPool>();
		pool.prefab = prefab.gameObject;

		KnodSequencePlayer effect = pool.PlayEffectAt(Vector3.forward * 5f);
		host.Frame();
		Transform moved = effect.transform.Find("Target");
		Assert.Equal(Vector3.forward * 5f, effect.transform.position);
		Assert.True(effect.transform.Find("Shown").gameObject.activeSelf);
		Assert.True(moved.GetComponent<Renderer>().enabled);
		Assert.Equal(Vector3.forward * 5f + Vector3.up, moved.position);
		Assert.True(moved.GetComponent<AudioSource>().isPlaying);
		Assert.True(moved.Find("Particles").GetComponent<ParticleSystem>().IsAlive(true));
		Assert.True(moved.GetComponent<Animator>().GetBool("Pop"));
		Assert.NotSame(effect, pool.PlayEffectAt(Vector3.zero));

		host.Wait(1.1f);
		Assert.False(effect.isPlaying);
		Assert.False(moved.GetComponent<AudioSource>().isPlaying);
		Assert.False(moved.Find("Particles").gameObject.activeSelf);
		Assert.Same(effect, pool.PlayEffectAt(Vector3.zero));
	}
}
