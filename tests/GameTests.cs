using UnityEngine;
using Xunit;

//the engine's state is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene as player/ builds it, with the mouse and frames as player/ drives them.
/// </summary>
public class GameTests {

	//brick types as player/ lays out the prefabs
	private const int SINGLE = 1;
	private const int LINE_FOUR = 4;
	private const int LINE_FIVE = 5;
	private const int LINE_FOUR_DOWN = 8;
	private const int LINE_FIVE_DOWN = 9;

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

	//puts a new brick of the type in the slot
	private static void Put(StartTile slot, int type) {
		slot.ClearBrickObj();
		slot.SetBrick(MainGame.getInstance.brickLst[type - 1]);
	}

	//drags a new brick of the type from the first slot by its self cell onto tile (x, y), then plays 2 s
	private static void Drop(int type, int x, int y) {
		Put(MainGame.getInstance.startTile_0, type);
		Player.Drag(2, -4, x, y);
		Player.Run(2f);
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

	[Fact]
	public void FullLinesClearAndScoreTenMoreEach() {
		Start();
		Drop(LINE_FIVE, 2, 0);
		int score = MainGame.score;
		Drop(LINE_FIVE, 7, 0);
		Assert.Equal(score + 5 + 10, MainGame.score);

		//row 0 and column 0 but their corner, which then completes both at once
		Drop(LINE_FIVE, 3, 0);
		Drop(LINE_FOUR, 7, 0);
		Drop(LINE_FIVE_DOWN, 0, 3);
		Drop(LINE_FOUR_DOWN, 0, 7);
		score = MainGame.score;
		Drop(SINGLE, 0, 0);
		Assert.Equal(score + 1 + 30, MainGame.score);
	}
}
