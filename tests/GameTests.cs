using UnityEngine;
using Xunit;

//the engine's state is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene as player/ builds it, with the mouse and frames as player/ drives them.
/// </summary>
public class GameTests {

	//a new scene, with the statics of a new run
	private static MainGame Start(int seed = 1) {
		Random.InitState(seed);
		MainGame.score = 0;
		MainGame.isShow = false;
		Player.Build();
		return MainGame.getInstance;
	}

	private static Tile At(int x, int y) {
		return MapSystem.getInstante().tileLst[x][y];
	}

	[Fact]
	public void StartLaysTheBoardAndThreeBricks() {
		MainGame game = Start();
		Assert.Equal(100, Object.FindObjectsOfType<Tile>().Length);
		for (int x = 0; x < 10; x++) {
			for (int y = 0; y < 10; y++) {
				Assert.Equal((x, y), (At(x, y).index.x, At(x, y).index.y));
				Assert.Equal(Player.At(x, y), At(x, y).transform.position);
				Assert.Null(At(x, y).brickObj);
			}
		}
		Assert.All(new[] { game.startTile_0, game.startTile_1, game.startTile_2 }, slot => Assert.NotNull(slot.brickObj));
		Assert.Equal("0", game.scoreText.text);
		Assert.False(game.gameOverPanel.activeSelf);
	}
}
