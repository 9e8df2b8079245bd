using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Dir = NewBehaviourScript.Direction;

// Track, city and train laid ahead of the hero and recycled behind, with the scene's ObjectPool.
public class TrackTests
{
	static Transform Hero => GAME_CONTROLLER.HeroTransform;

	// Moves the hero along z half a unit a frame (on top of its own run); the rival, if given, keeps its lead.
	static void Run(float z, Transform rival = null, float lead = 3)
	{
		while (Hero.position.z < z)
		{
			Hero.position += Vector3.forward * 0.5f;
			if (rival) rival.position = Hero.position + Vector3.forward * lead;
			Host.RunFrames(1);
		}
	}

	static float[] Zs<T>(Func<T, bool> f = null) where T : Component =>
		UnityEngine.Object.FindObjectsOfType<T>().Where(f ?? (_ => true)).Select(c => c.transform.position.z).OrderBy(z => z).ToArray();

	static float[] Blocks(bool rival) => Zs<DestroyBlock>(b => b.Enemy == rival);
	static float[] Gaps(bool rival) => Zs<DestroyIdleBlock>(b => b.Enemy == rival);
	static float[] Step(float from, float to, float by) => Enumerable.Range(0, (int)((to - from) / by) + 1).Select(i => from + by * i).ToArray();

	[Fact]
	public void G13_TrackLaidAheadAndRecycledBehind()
	{
		Play.Start("game_Roof", () => Play.Story(3, "Roof"));
		Assert.Equal(Step(16, 80, 16), Blocks(false));
		Assert.Equal(Step(8, 88, 16), Gaps(false));
		// On the Roof map the rival's lane repeats the hero's order.
		Assert.Equal(UnityEngine.Object.FindObjectsOfType<DestroyBlock>().Where(b => !b.Enemy).OrderBy(b => b.transform.position.z).Select(b => b.name.Replace("_R", "_RE")),
			UnityEngine.Object.FindObjectsOfType<DestroyBlock>().Where(b => b.Enemy).OrderBy(b => b.transform.position.z).Select(b => b.name));

		Run(31);
		// Two more pairs (hero past z 10 and 26); the block at 16 is 13+ behind: gaps in its place, respawn at 32.
		Assert.Equal(Step(32, 112, 16), Blocks(false));
		Assert.Equal(new float[] { 8, 8, 16, 24, 40, 56, 72, 88, 104, 120 }, Gaps(false));
		Assert.Equal(32f, CollideControl.deathpoint);
		Assert.Equal(16f, Blocks(true)[0]);
		Run(50);
		// Gaps go 33 units behind the hero.
		Assert.Equal(24f, Gaps(false)[0]);
		Play.NoErrors();
	}

	[Fact]
	public void RivalAheadOrLevel_PassedBlockRespawnsOneGapPair()
	{
		foreach (float lead in new[] { 3f, 0f })
		{
			Play.Start("game_Roof", () => Play.Story(3, "Roof"));
			Run(31, GameObject.FindGameObjectWithTag("Enemy").transform, lead);
			Assert.Equal(new float[] { 8, 8, 16, 24 }, Gaps(false).Take(4));
			Assert.Equal(32f, Blocks(false)[0]);
			Play.NoErrors();
		}
	}

	[Fact]
	public void NearTheFinish_OnlyGapsThatStay()
	{
		Play.Start("game_Roof", () => Play.Story(1, "Roof"));
		Run(GAME_CONTROLLER.Distance - 10);
		Assert.True(Blocks(false).Max() < GAME_CONTROLLER.Distance - 8);
		float[] kept = Zs<DestroyIdleBlock>(b => !b.Enemy && !b.enabled);
		Assert.NotEmpty(kept);
		Assert.True(kept.Min() >= GAME_CONTROLLER.Distance - 8);
		Assert.True(Gaps(false).Max() > GAME_CONTROLLER.Distance + 64);
		Play.NoErrors();
	}

	[Fact]
	public void BlockAhead_SetsWarningAndSwipeHint()
	{
		Play.Start("game_Roof", () => { Play.Story(3, "Roof"); PlayerPrefs.SetInt("Line", 1); });
		// Only the block at 32 is near: the one at 16 is recycled, the next is 16 ahead.
		Run(30.5f);
		DestroyBlock b = UnityEngine.Object.FindObjectsOfType<DestroyBlock>().Single(d => !d.Enemy && d.transform.position.z == 32);
		float j = b.jumpAble[NewBehaviourScript.way - 1];
		Assert.Equal(2, NewBehaviourScript.way);
		Assert.Equal(j > 0, NewBehaviourScript.warning);
		Assert.Equal(j > 0 ? Dir.Left : j < 0 ? Dir.Down : Dir.Up, NewBehaviourScript.instance.direction);
		Run(37);
		Assert.Equal(Dir.None, NewBehaviourScript.instance.direction);
		// While the passed block at 16 is still there, the warning follows the one at 32, on tracks laid at random.
		bool Warns(float z) => UnityEngine.Object.FindObjectsOfType<DestroyBlock>().Single(d => !d.Enemy && d.transform.position.z == z).jumpAble[NewBehaviourScript.way - 1] > 0;
		for (int i = 0; i < 20; i++)
		{
			Play.Start("game_Roof", () => Play.Story(3, "Roof"));
			for (float z = 17; z < 28; z += 2)
			{
				Run(z);
				Assert.Equal(Warns(32), NewBehaviourScript.warning);
			}
		}
	}

	[Fact]
	public void Activator_SwitchesPropsWhenTheHeroComesNear()
	{
		Play.Start("game_Roof", () => Play.Story(3, "Roof"));
		Activator a;
		while ((a = UnityEngine.Object.FindObjectsOfType<Activator>().FirstOrDefault()) == null) Run(Hero.position.z + 16);
		Transform t = a.transform;
		// onDist 10, plus 8 below level 6.
		Run(t.position.z - 19.5f);
		Assert.False(a.GetComponent<AudioSource>().enabled);
		Assert.True(t.Find("before").gameObject.activeSelf);
		Run(t.position.z - 17f);
		Assert.True(a.GetComponent<AudioSource>().enabled);
		Assert.False(t.Find("before").gameObject.activeSelf);
		Assert.True(t.Find("after").gameObject.activeSelf);
	}

	[Fact]
	public void Construction_RotatedBlocksTurnAndShift()
	{
		Play.Start("game_Const", () => Play.Story(8, "Const", 3));
		bool turned = false;
		for (float z = 0; z < 300; z += 16)
		{
			Run(z);
			foreach (Rotator r in UnityEngine.Object.FindObjectsOfType<Rotator>())
			{
				turned |= r.Rotated == 1;
				Assert.Equal(r.Rotated == 1 ? 8 : 0, r.transform.position.z % 16);
				Assert.Equal(r.Rotated == 1 ? 180 : 0, r.transform.eulerAngles.y, 1);
			}
		}
		Assert.True(turned);
		Play.NoErrors();
	}

	[Fact]
	public void G14_CitySegmentsAheadEasedAndRecycled()
	{
		Play.Start("game_Roof", () => Play.Story(3, "Roof"));
		Assert.Empty(Zs<DestroyCity>());
		Run(101);
		DestroyCity c = UnityEngine.Object.FindObjectsOfType<DestroyCity>().Single();
		Assert.Equal(845f, c.transform.position.z);
		float y = c.transform.position.y;
		Assert.True(y < -240);
		Host.RunFrames(50);
		Assert.InRange(c.transform.position.y, y + 1, -45);
		Run(401);
		Assert.Equal(new float[] { 845, 1145 }, Zs<DestroyCity>());
		Run(1006);
		Assert.False(c.gameObject.activeSelf);
		Assert.Equal(new float[] { 1145, 1445, 1745 }, Zs<DestroyCity>());
		Play.NoErrors();
	}

	[Fact]
	public void G15_TrainAndTunnelsAheadEndWagonAndRecycling()
	{
		Play.Start("game_Train", () => Play.Story(3, "Train", 1));
		Assert.Equal(new[] { 37.2f, 54.3f }, Zs<DestroyTrainBlock>(d => !d.tunnelBlock).Select(z => MathF.Round(z, 1)));
		Assert.Equal(new[] { 37.2f, 54.3f, 71.4f, 88.5f }, Zs<DestroyTrainBlock>(d => d.tunnelBlock).Select(z => MathF.Round(z, 1)));
		GameObject first = UnityEngine.Object.FindObjectsOfType<DestroyTrainBlock>().First(d => !d.tunnelBlock).gameObject;
		Run(100);
		// Tunnels run 80+ ahead, a moving piece after each two plain ones; the mover comes at 15/s below level 6.
		Assert.True(Zs<DestroyTrainBlock>(d => d.tunnelBlock).Max() > 180);
		Func<Transform> last = () => UnityEngine.Object.FindObjectsOfType<DestroyTrainBlock>().Where(d => d.tunnelBlock).OrderBy(d => d.transform.position.z).Last().transform;
		Transform m = last();
		for (int i = 0; i < 2000 && !m.GetComponent<MoveTunnel>(); i++) { Host.Frame(); m = last(); }
		float wz = m.Find("wall").position.z;
		Host.RunFrames(10);
		Assert.Equal(wz - 3, m.Find("wall").position.z, 2);
		for (int i = 0; i < 2000 && last() == m; i++) Host.Frame();
		// The next piece is laid one step (17.1) after where the moving one was; it has come on since.
		Assert.InRange(last().position.z - m.position.z, 17.1f, 17.5f);
		Run(380);
		DestroyTrainBlock end = UnityEngine.Object.FindObjectsOfType<DestroyTrainBlock>().Single(d => d.name.StartsWith("Wagon_end"));
		Assert.Equal(end.transform.position.z, Zs<DestroyTrainBlock>(d => !d.tunnelBlock).Max());
		Assert.True(Zs<DestroyTrainBlock>().Min() >= 380 - 66);
		// Pieces 66 behind go back to the pool, not destroyed.
		Assert.True(first != null && (!first.activeSelf || first.transform.position.z > 300));
		Play.NoErrors();
	}

	[Fact]
	public void Train_DeathSwapsMovingPiecesAheadForPlainOnes()
	{
		Play.Start("game_Train", () => Play.Story(3, "Train", 1));
		Run(100);
		DestroyTrainBlock moving = UnityEngine.Object.FindObjectsOfType<DestroyTrainBlock>().First(d => !d.idleBlock);
		float z = moving.transform.position.z;
		GameScene.Touch(Hero.gameObject, moving.transform.Find("wall").gameObject, true);
		Host.RunFrames(2);
		Assert.True(CollideControl.death);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<DestroyTrainBlock>(), d => !d.idleBlock);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<DestroyTrainBlock>(), d => d.tunnelBlock && d.transform.position.z == z);
		Play.NoErrors();
	}
}
