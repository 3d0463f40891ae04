using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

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
	private const int LINE_THREE_DOWN = 7;
	private const int LINE_FOUR_DOWN = 8;
	private const int LINE_FIVE_DOWN = 9;
	private const int SQUARE = 10;

	//a new scene, with the statics of a new run and a fixed seed
	private static MainGame Start() {
		Random.InitState(1);
		MainGame.score = 0;
		MainGame.isShow = false;
		Player.Build();
		return MainGame.instance;
	}

	private static Tile At(int x, int y) {
		return MapSystem.getInstance().tileLst[x][y];
	}

	//the board column by column, '#' a tile with a brick, '.' a free one
	private static string Board() {
		return string.Concat(MapSystem.getInstance().tileLst.Take(10).SelectMany(line => line).Select(tile => tile.brickObj != null ? '#' : '.'));
	}

	//puts a new brick of the type in the slot
	private static void Put(StartTile slot, int type) {
		slot.ClearBrickObj();
		slot.SetBrick(MainGame.instance.brickLst[type - 1]);
	}

	//drags a new brick of the type from the first slot by its self cell onto tile (x, y), then plays 2 s
	private static void Drop(int type, int x, int y) {
		Put(MainGame.instance.startTile_0, type);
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
	public void DropPlacesTheCellsAndScoresThem() {
		MainGame game = Start();
		Drop(SQUARE, 3, 3);
		foreach ((int x, int y) in new[] { (3, 3), (3, 4), (4, 3), (4, 4) }) {
			Assert.Equal(At(x, y).transform.position, At(x, y).brickObj.transform.position);
		}
		Assert.Equal(4, Board().Count(c => c == '#'));
		Assert.Equal(4, MainGame.score);
		Assert.Null(game.startTile_0.brickObj);
	}

	[Fact]
	public void DropThatCannotPlaceGoesBack() {
		MainGame game = Start();
		Drop(SINGLE, 5, 5);
		string board = Board();
		Put(game.startTile_1, BrickContante.BRICK_TYPE_NINE_FANG);
		//over the board's edge, onto the placed brick, where there is no tile
		foreach ((int x, int y) in new[] { (9, 5), (4, 4), (12, 5) }) {
			Player.Drag(8, -4, x, y);
			Player.Run(2f);
			Assert.Equal(board, Board());
			Assert.Equal(game.startTile_1.transform.position, game.startTile_1.brickObj.transform.position);
		}
		//a press that picks no brick, off the slots or on the emptied first slot, moves none and throws nothing
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		foreach ((int x, int y) in new[] { (2, 8), (2, -4) }) {
			Player.Drag(x, y, 4, 2);
			Assert.Equal(board, Board());
			Assert.Equal(game.startTile_1.transform.position, game.startTile_1.brickObj.transform.position);
		}
		Console.SetError(error);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Equal(1, MainGame.score);
	}

	[Fact]
	public void PlacingAllThreeBricksBringsThreeNew() {
		MainGame game = Start();
		StartTile[] slots = { game.startTile_0, game.startTile_1, game.startTile_2 };
		Array.ForEach(slots, slot => Put(slot, SINGLE));
		Player.Drag(2, -4, 0, 0);
		Player.Drag(8, -4, 1, 0);
		Assert.Null(slots[0].brickObj);
		Assert.Null(slots[1].brickObj);
		Player.Drag(14, -4, 2, 0);
		Assert.All(slots, slot => Assert.NotNull(slot.brickObj));
	}

	[Fact]
	public void FullLinesClearAndScoreTenMoreEach() {
		Start();
		Drop(LINE_FIVE, 2, 0);
		int score = MainGame.score;
		Drop(LINE_FIVE, 7, 0);
		Assert.Equal(score + 5 + 10, MainGame.score);
		Assert.DoesNotContain('#', Board());

		//row 0 and column 0 but their corner, which then completes both at once
		Drop(LINE_FIVE, 3, 0);
		Drop(LINE_FOUR, 7, 0);
		Drop(LINE_FIVE_DOWN, 0, 3);
		Drop(LINE_FOUR_DOWN, 0, 7);
		score = MainGame.score;
		Drop(SINGLE, 0, 0);
		Assert.Equal(score + 1 + 30, MainGame.score);
		Assert.DoesNotContain('#', Board());
	}

	[Fact]
	public void ScoreTextShowsTheScoreAndPulses() {
		MainGame game = Start();
		Put(game.startTile_0, SQUARE);
		Player.Drag(2, -4, 3, 3);
		Assert.True(game.scoreText.transform.localScale.x > 1f);
		Player.Run(2f);
		Assert.Equal(Vector3.one, game.scoreText.transform.localScale);
		Assert.Equal("4", game.scoreText.text);
	}

	[Fact]
	public void GameOverShowsWhenNoWaitingBrickFits() {
		MainGame game = Start();
		Put(game.startTile_1, BrickContante.BRICK_TYPE_NINE_FANG);
		Put(game.startTile_2, BrickContante.BRICK_TYPE_NINE_FANG);
		//columns 2, 5 and 8 from row 2 up leave no room for a 3×3 square
		foreach (int x in new[] { 2, 5, 8 }) {
			Drop(LINE_FIVE_DOWN, x, 4);
		}
		Drop(LINE_THREE_DOWN, 2, 8);
		Put(game.startTile_0, LINE_THREE_DOWN);
		Player.Drag(2, -4, 5, 8);
		Assert.False(game.gameOverPanel.activeSelf);
		Put(game.startTile_0, LINE_THREE_DOWN);
		Player.Drag(2, -4, 8, 8);
		Assert.True(game.gameOverPanel.activeSelf);

		//a full row that makes room as it clears: columns 2, 5 and 8 from row 3 up, then row 1 in two
		//drops, the second checked on its release
		game = Start();
		Put(game.startTile_1, BrickContante.BRICK_TYPE_NINE_FANG);
		Put(game.startTile_2, BrickContante.BRICK_TYPE_NINE_FANG);
		foreach (int x in new[] { 2, 5, 8 }) {
			Drop(LINE_FOUR_DOWN, x, 4);
			Drop(LINE_THREE_DOWN, x, 8);
		}
		Put(game.startTile_0, LINE_FIVE);
		Player.Drag(2, -4, 2, 1);
		Put(game.startTile_0, LINE_FIVE);
		Player.Drag(2, -4, 7, 1);
		Assert.False(game.gameOverPanel.activeSelf);
	}

	[Fact]
	public void AgainStartsANewGame() {
		MainGame game = Start();
		Drop(SQUARE, 3, 3);
		StartTile[] slots = { game.startTile_0, game.startTile_1, game.startTile_2 };
		GameObject[] waiting = { slots[1].brickObj, slots[2].brickObj };
		game.gameOverPanel.SetActive(true);
		Player.Click(15, 4);
		Player.Run(2f);
		Assert.DoesNotContain('#', Board());
		Assert.Equal("0", game.scoreText.text);
		Assert.All(waiting, brick => Assert.True(brick == null));
		Assert.All(slots, slot => Assert.True(slot.brickObj != null));
		Assert.False(game.gameOverPanel.activeSelf);
	}

	[Theory]
	[InlineData(0, 5)]
	[InlineData(9, 5)]
	[InlineData(5, 0)]
	[InlineData(5, 9)]
	public void CheckGivesNoCellsOffTheBoard(int x, int y) {
		MainGame game = Start();
		Brick square = game.brickLst[BrickContante.BRICK_TYPE_NINE_FANG - 1].GetComponent<Brick>();
		Assert.Empty(MapSystem.getInstance().Check(new Vec2Int(x, y), square));
		//one tile further in, all nine cells lie on the board
		Assert.Equal(9, MapSystem.getInstance().Check(new Vec2Int(Math.Clamp(x, 1, 8), Math.Clamp(y, 1, 8)), square).Count);
	}
}
