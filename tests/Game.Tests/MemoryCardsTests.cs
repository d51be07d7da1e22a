/*
 * Plays the memory-card panel. Build makes 42 cards in 21 pairs, where num = i / 2 makes cards 0
 * and 1 a pair. It adds 62 slot transforms and fixes the random seed at 5, then runs one frame to
 * deal the cards. Click sends a mouse-down to a card, and Count tallies how often a clip played on
 * the panel's source.
 */
using UnityEngine;

namespace Game.Tests;

/// <summary>J43: the memory cards (TwinPicMain, TwinPicktures).</summary>
public class MemoryCardsTests : SceneTest
{
	TwinPicMain main;
	TwinPicktures[] cards;
	GameObject hero;

	void Build()
	{
		hero = Obj("Hero");
		Add<BoxCollider2D>(hero);
		main = Wire(New<TwinPicMain>("Panel"));
		main.hunahpu = hero;
		// Slots sit at x 0..61. The 42 cards then take a run of consecutive slots starting at an
		// offset of 0..20, since 62 − 42 = 20.
		main.startposes = Enumerable.Range(0, 62).Select(i => Obj("Slot" + i, i, 0, main.gameObject).transform).ToArray();
		cards = new TwinPicktures[42];
		for (int i = 0; i < 42; i++)
		{
			cards[i] = Wire(New<TwinPicktures>("Card" + i, main.gameObject));
			cards[i].num = i / 2;
			cards[i].scrMain = main;
			cards[i].scrSelf = cards[i];
		}
		main.pictures = cards.Select(c => c.gameObject).ToArray();
		EngineHost.Seed(5);
		EngineHost.Frame();
	}

	void Click(int i) => EngineHost.Mouse(cards[i].gameObject, "Down");

	int Count(AudioClip clip) => EngineHost.Played(main.source).Count(p => p.Key == clip);

	[Fact]
	public void MatchingAllPairsSwitchesTheLightningOff()
	{
		Build();
		float offset = cards[0].transform.localPosition.x;
		Assert.InRange(offset, 0, 20);
		// Card 41 lands 41 slots after card 0, so the deal keeps card order.
		Assert.Equal(offset + 41, cards[41].transform.localPosition.x);
		Assert.True(main.lightnings.activeInHierarchy && !main.afterlightnng.activeInHierarchy);
		Assert.Same(cards[0].sprClean, cards[0].spren.sprite);

		// Clicks count only after the hero enters the panel trigger. A matched pair plays clYes
		// once and clClick for each card, and a matched card clicked again plays nothing.
		EngineHost.Trigger(main.gameObject, hero);
		Assert.True(main.panelOn);
		Assert.Equal(-1f, main.anim.GetFloat("state"));
		Click(0);
		Assert.False(cards[0].back || cards[0].anim.GetBool("back"));
		EngineHost.Send(cards[0].gameObject, "ChangeSprite");
		Assert.Same(cards[0].sprPic, cards[0].spren.sprite);
		Click(1);
		Assert.True(cards[0].get && cards[1].get);
		Assert.Equal(1, main.count);
		Assert.Equal(1, Count(main.clYes));
		Assert.Equal(2, Count(main.clClick));
		Click(0);
		Assert.Equal(2, Count(main.clClick));

		// Clicking cards 2..41 in order matches every remaining pair. count reaches 21, the
		// lightning turns off and clShutDown plays once.
		for (int i = 2; i < 42; i++) Click(i);
		Assert.Equal(21, main.count);
		Assert.False(main.lightnings.activeInHierarchy);
		Assert.True(main.afterlightnng.activeInHierarchy);
		Assert.Equal(1, Count(main.clShutDown));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TwoDifferentCardsTurnBack()
	{
		Build();
		// Before the hero enters, a click leaves the card backed and silent. After it, cards 0 and
		// 2 (nums 0 and 1) mismatch: both flip back, count stays 0 and curPic clears, so the next
		// click starts a fresh pick.
		Click(0);
		Assert.True(cards[0].back);
		Assert.Empty(EngineHost.Played(main.source));

		EngineHost.Trigger(main.gameObject, hero);
		Click(0);
		Click(2);
		foreach (TwinPicktures c in new[] { cards[0], cards[2] })
		{
			Assert.True(c.back && c.anim.GetBool("back"));
			Assert.Equal("TwinPic", EngineHost.State(c.anim));
			Assert.False(c.get);
		}
		Assert.Equal(0, main.count);
		Assert.Null(main.curPic);
		Click(1);
		Assert.False(cards[1].get);
		Assert.Same(cards[1], main.curPic);
	}
}
