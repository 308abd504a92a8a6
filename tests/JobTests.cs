using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, through the example's scene.</summary>
public class JobTests
{
	[Fact]
	public void Start_ShowsQuestOneAndReadsSavedProgressBack()
	{
		Game.Start();
		Assert.Equal("Quest: 1 / 20", Game.Get<QuestUIListener>("QuestPanel").lbl_questNumber.text);
		Assert.Equal("4", Game.Get<UILabel>("LevelNumber").text);
		Assert.True(Game.Logged("SoundManager plays menuBGSound"));
		Assert.Empty(Host.Exceptions);
	}
}
