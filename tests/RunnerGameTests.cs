using UnityEngine;
using Xunit;

public class RunnerGameTests : SceneTest {
	[Fact]
	public void LogoLoadingFadesTheLogoThenTheNameIntoTheMenu() {
		LogoLoading loading = Add<LogoLoading>("Loading");
		loading.logo = Add<GUITexture>("Logo");
		loading.gameName = Add<GUITexture>("Name");
		Engine.Run(2.5f);
		Assert.True(loading.logo.color.a > 0.5f);
		Assert.Equal(0f, loading.gameName.color.a);
		Assert.True(Engine.Run(12f, () => Engine.LevelRequested != null));
		Assert.Equal("menu", Engine.LevelRequested);
		Assert.False(loading.logo.gameObject.active);
		Assert.False(loading.gameName.gameObject.active);
	}

	[Fact]
	public void GunRunScoreRisesWhileRunningAndGameOverRanksIt() {
		int[] table = { 500, 400, 3, 2, 1 };
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("HighScore" + (i + 1), table[i]);
		GunRunScore score = Add<GunRunScore>("Score");
		score.Player = BuildRunner().gameObject;
		score.scoreText = Add<TextMesh>("ScoreText");
		Engine.Run(5f);
		Assert.True(score.score > 10, "score " + score.score);
		Assert.Equal("SCORE : " + score.score, score.scoreText.text);
		score.SendMessage("GameOver");
		int final = score.score;
		Engine.Run(1f);
		Assert.Equal(final, score.score);
		Assert.Equal(final, PlayerPrefs.GetInt("LastScore"));
		int[] expected = { 500, 400, final, 3, 2 };
		for (int i = 0; i < 5; i++) Assert.Equal(expected[i], PlayerPrefs.GetInt("HighScore" + (i + 1)));
	}
}
