using UnityEngine;
using Xunit;

public class MissionsTests : Play
{
	[Fact]
	public void GoalTargetsAreScaledByTheSavedStageWhenTheSceneLoads()
	{
		Launch(Prefs(("MissionStage", 3)));
		Assert.Equal(1500, Get<MissionsManager>().Missions[2].Goal[2].BlankScore);
	}
}
