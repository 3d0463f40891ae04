// The start: does the engine's part. It builds the scene that the Unity scene and prefabs would hold,
// steps its frames, takes the mouse from typed commands and prints the screen as text.
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player {

	//screen units a cell: board tile (x, y) sits at screen point (70x, 70y)
	private const int CELL = 70;
	//the cells the screen shows: x from 0, y from TOP down to BOTTOM
	private const int WIDTH = 20;
	private const int TOP = 11;
	private const int BOTTOM = -6;

	//a brick's cells in the order MapSystem.Check lists them
	private static readonly (string flag, int x, int y)[] cells = {
		("self", 0, 0), ("top", 0, 1), ("topTop", 0, 2), ("down", 0, -1), ("downDown", 0, -2),
		("left", -1, 0), ("leftLeft", -2, 0), ("right", 1, 0), ("rightRight", 2, 0),
		("leftTop", -1, 1), ("leftDown", -1, -1), ("rightTop", 1, 1), ("rightDown", 1, -1)
	};
	//the bricks by type from 1, each with its self cell besides these
	private static readonly string[] bricks = {
		"", "right", "left right", "left right rightRight", "leftLeft left right rightRight",
		"top", "top down", "top topTop down", "top topTop down downDown",
		"top right rightTop", "top right", "top left", "down left", "down right",
		"top topTop right rightRight", "top topTop left leftLeft", "down downDown left leftLeft",
		"top down left right leftTop leftDown rightTop rightDown", "down downDown right rightRight"
	};

	public static void Main() {
		Build();
		System.Console.Write(Screen());
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			string command = words.FirstOrDefault();
			int[] n = words.Skip(1).All(w => int.TryParse(w, out _)) ? words.Skip(1).Select(int.Parse).ToArray() : new int[0];
			if (command == "quit") {
				break;
			} else if (command == "drag" && n.Length == 4) {
				Drag(n[0], n[1], n[2], n[3]);
			} else if (command == "click" && n.Length == 2) {
				Click(n[0], n[1]);
			} else {
				System.Console.WriteLine("commands: drag X1 Y1 X2 Y2 | click X Y | quit");
				continue;
			}
			//snap-back, clearing, the pulse and the delayed game-over check finish
			Run(2f);
			System.Console.Write(Screen());
		}
	}

	/// <summary>
	/// Builds the scene anew and runs its first frame.
	/// </summary>
	public static void Build() {
		Engine.NewScene();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);

		//prefabs sit under an inactive parent so they never run, as assets don't
		Transform assets = new GameObject("Prefabs").transform;
		assets.gameObject.SetActive(false);
		GameObject tile = UI("Tile", assets, Vector3.zero, CELL, CELL);
		tile.tag = "Tile";
		tile.AddComponent<BoxCollider>().size = new Vector3(CELL, CELL, 1f);
		tile.AddComponent<Tile>();
		Resources.assets["Tile"] = tile;
		//MapSystem lays tile (x, y) at local (-179 + 70x, -275 + 70y)
		new GameObject("MapSystem").AddComponent<MapSystem>().transform.position = new Vector3(179f, 275f);

		MainGame game = new GameObject("MainGame").AddComponent<MainGame>();
		for (int type = 1; type <= bricks.Length; type++) {
			game.brickLst.Add(BrickPrefab(type, assets));
		}
		//the Grid and the slots share a parent, as SetBrick copies the slot's local position
		Transform area = new GameObject("StartArea").transform;
		area.position = At(0, -4);
		GameObject grid = new GameObject("Grid");
		grid.transform.parent = area;
		grid.transform.localPosition = Vector3.zero;
		StartTile[] slots = new StartTile[3];
		for (int i = 0; i < 3; i++) {
			GameObject slot = new GameObject("StartTile_" + i);
			slot.tag = "StartTile";
			slot.transform.parent = area;
			slot.transform.localPosition = At(2 + 6 * i, 0);
			//covers the whole brick area, two cells each way
			slot.AddComponent<BoxCollider>().size = new Vector3(5 * CELL, 5 * CELL, 1f);
			slots[i] = slot.AddComponent<StartTile>();
			slots[i].Grid = grid;
		}
		game.startTile_0 = slots[0];
		game.startTile_1 = slots[1];
		game.startTile_2 = slots[2];

		game.scoreText = UI("ScoreText", null, At(4, 11), CELL, CELL).AddComponent<Text>();
		game.gameOverPanel = UI("GameOverPanel", null, At(15, 5), 5 * CELL, 3 * CELL);
		UI("GameOverText", game.gameOverPanel.transform, At(15, 6), 5 * CELL, CELL).AddComponent<Text>().text = "GAME OVER";
		GameObject again = UI("AgainBtn", game.gameOverPanel.transform, At(15, 4), 5 * CELL, CELL);
		game.againBtn = again.AddComponent<Button>();
		UI("Text", again.transform, At(15, 4), 5 * CELL, CELL).AddComponent<Text>().text = "Again";
		Engine.Step();
	}

	//a brick prefab: a Brick with its flags and type, and a child a cell in Check's order
	private static GameObject BrickPrefab(int type, Transform assets) {
		Brick brick = new GameObject("Brick" + type).AddComponent<Brick>();
		brick.transform.parent = assets;
		brick.type = type;
		foreach (var cell in cells) {
			if (cell.flag == "self" || bricks[type - 1].Split(' ').Contains(cell.flag)) {
				typeof(Brick).GetField(cell.flag).SetValue(brick, true);
				UI(cell.flag == "self" ? "Brick4" : cell.flag, brick.transform, At(cell.x, cell.y), CELL, CELL);
			}
		}
		return brick.gameObject;
	}

	//a UI object of the given size at a world position
	private static GameObject UI(string name, Transform parent, Vector3 position, float width, float height) {
		GameObject obj = new GameObject(name, typeof(RectTransform));
		obj.transform.parent = parent;
		obj.transform.position = position;
		obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		return obj;
	}

	//the screen point of cell (x, y)
	public static Vector3 At(int x, int y) {
		return new Vector3(x * CELL, y * CELL);
	}

	//presses the mouse at cell (x1, y1), moves it to (x2, y2) and releases it there, a frame each
	public static void Drag(int x1, int y1, int x2, int y2) {
		Mouse(x1, y1, true);
		Mouse(x2, y2, true);
		Mouse(x2, y2, false);
	}

	public static void Click(int x, int y) {
		Mouse(x, y, true);
		Mouse(x, y, false);
	}

	private static void Mouse(int x, int y, bool press) {
		Input.SetMouse(At(x, y), press);
		Engine.Step();
	}

	public static void Run(float seconds) {
		for (int i = 0; i < seconds / Time.deltaTime; i++) {
			Engine.Step();
		}
	}

	/// <summary>
	/// The score text, the board ('.' a free tile, '#' a brick cell), the waiting bricks and the
	/// game-over panel while it is shown, a character a cell, with cell numbers along the edges.
	/// </summary>
	public static string Screen() {
		char[][] rows = Enumerable.Range(0, TOP - BOTTOM + 1).Select(_ => new string(' ', WIDTH).ToCharArray()).ToArray();
		void Put(Vector3 position, char c) {
			int x = (int)System.Math.Floor(position.x / CELL + 0.5f);
			int y = TOP - (int)System.Math.Floor(position.y / CELL + 0.5f);
			if (x >= 0 && x < WIDTH && y >= 0 && y < rows.Length) {
				rows[y][x] = c;
			}
		}
		foreach (Tile tile in Object.FindObjectsOfType<Tile>()) {
			Put(tile.transform.position, tile.brickObj != null ? '#' : '.');
		}
		foreach (Brick brick in Object.FindObjectsOfType<Brick>()) {
			for (int i = 0; i < brick.transform.childCount; i++) {
				Put(brick.transform.GetChild(i).position, '#');
			}
		}
		//texts are centred on their object
		foreach (Text text in Object.FindObjectsOfType<Text>()) {
			for (int i = 0; i < text.text.Length; i++) {
				Put(text.transform.position + At(i - (text.text.Length - 1) / 2, 0), text.text[i]);
			}
		}
		var screen = new StringBuilder();
		screen.AppendLine("    " + string.Concat(Enumerable.Range(0, WIDTH).Select(x => x < 10 ? ' ' : (char)('0' + x / 10))));
		screen.AppendLine("    " + string.Concat(Enumerable.Range(0, WIDTH).Select(x => (char)('0' + x % 10))));
		for (int y = 0; y < rows.Length; y++) {
			screen.AppendLine(string.Format("{0,3} {1}", TOP - y, new string(rows[y])));
		}
		return screen.ToString();
	}
}
