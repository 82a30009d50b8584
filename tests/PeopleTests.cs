/*
 * Checks the scripted and walking characters: the car robbery in scene 7 before its objective, the
 * pedestrian in the chase scene and the kidnapped man in scene 5. Each test looks at the
 * animations played, what is visible and where characters are after set frame counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class PeopleTests
{
	[Fact]
	public void CarRobberyThenObjective()
	{
		// At 60 frames the robber plays Animation3 and the citizen plays nothing. By 130 the
		// citizen plays Death and the robber walks. By 220 both are hidden and the objective panel
		// shows; its text is fully typed by 720.
		Open(7, "frames 60");
		Animation robber = Get<Animation>("robber"), citizen = Get<Animation>("citizen");
		Assert.Equal("Animation3", robber.playing);
		Assert.Null(citizen.playing);
		Shell.Run("frames 70");
		Assert.Equal("Death", citizen.playing);
		Assert.Equal("walk", robber.playing);
		Assert.False(Get("help").activeSelf);
		Shell.Run("frames 90");
		Assert.False(citizen.gameObject.activeSelf || robber.gameObject.activeSelf);
		Assert.True(Get("help").activeSelf && Get<ObjectiveText>("help").enabled);
		Shell.Run("frames 500");
		Assert.Equal("Max has snatched car from the citizen, chase and arrest him.", Get<Text>("objective").text);
		Shell.Run("send \"Main Camera\" okclick");
		Assert.True(Get<SmoothFollow>("Main Camera").enabled);
	}

	[Fact]
	public void PedestrianWalksTheTargetsInTurn()
	{
		Chase();
		Transform walker = Get("pedestrian").transform;
		float z = walker.position.z;
		Shell.Run("frames 60");
		// The pedestrian walks 2 units in 60 frames. Placed at (60, 0, 60) it faces +x, and placed
		// at (80, 0, 60) it turns to -x.
		Assert.Equal(z + 2, walker.position.z, 2);
		Assert.Equal("walk", Get<Animation>("pedestrian").playing);
		Shell.Run("move pedestrian 60 0 60; frames");
		Assert.Equal(1, walker.forward.x, 3);
		Shell.Run("move pedestrian 80 0 60; frames");
		Assert.Equal(-1, walker.forward.x, 3);
	}

	[Fact]
	public void KidnappedManWalksForward()
	{
		Chase(5);
		Transform man = Get("kidnapped").transform;
		float z = man.position.z;
		Shell.Run("frames 60");
		// The kidnapped man moves 1.5 units along z in 60 frames.
		Assert.Equal(z + 1.5f, man.position.z, 2);
	}
}
