/*
 * Checks gesture recognition end to end: screen points go through GestureReader.readGesture, which
 * sets gestureClass and hits whatever shows the matching symbol. The tests also cover recording
 * new templates, the template browser and the recognizer itself. Level tests load level 1 and wait
 * 5.5 s so its first wave of two enemies has spawned. Template tests read the gesture files under
 * Resources/GestureSets of the data path.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GestureTests : SceneTest
{
	static void ToWave()
	{
		Application.LoadLevel(1);
		Run(5.5f);
		// SpawnEnd reveals each enemy's symbol, so a drawn gesture can hit it.
		foreach (EnemyAttack e in Enemies) e.SendMessage("SpawnEnd");
	}

	[Fact]
	public void DrawnTemplateKillsVisibleEnemyThatShowsIt()
	{
		ToWave();
		Assert.Equal(2, Enemies.Length);
		Reader.readGesture(Circle(300, 250, 60));
		Assert.Equal("circle", Reader.gestureClass);
		// Both enemies carry the circle symbol, so one circle kills every visible one, and the GUI
		// shows the class name a frame later.
		Assert.All(Enemies, e => Assert.False(e.IsAlive));
		Run(0.1f);
		Assert.Equal("circle", EngineHost.GuiText);
	}

	[Fact]
	public void ShapePastTheThresholdFailsAndHitsNothing()
	{
		ToWave();
		// This five-corner scribble matches no template within the threshold, so it reads "failed"
		// and nothing is hit.
		Reader.readGesture(Stroke(100, 100, 400, 500, 420, 120, 200, 300, 600, 310));
		Assert.Equal("failed", Reader.gestureClass);
		Assert.All(Enemies, e => Assert.True(e.IsAlive));
	}

	[Fact]
	public void EnemyOffTheCameraViewKeepsItsSymbol()
	{
		ToWave();
		EnemyAttack hidden = Enemies[0];
		hidden.GetComponent<EnemyMovement>().StopWalking();
		// Three units behind the camera the enemy is out of view, so the circle skips it and its
		// symbol stays.
		hidden.transform.position = Camera.main.transform.position - new Vector3(0, 0, 3);
		Reader.readGesture(Circle(400, 300, 80));
		Assert.True(hidden.IsAlive);
		Assert.NotNull(hidden.GetComponentInChildren<SymbolController>());
		Assert.False(Enemies[1].IsAlive);
	}

	[Fact]
	public void TapReachesTapAction()
	{
		Application.LoadLevel(1);
		// A single point is read as a tap rather than a shape, and its GUI text shows a frame
		// later.
		Reader.readGesture(new[] { new Vector2(400, 300) }.ToList());
		Run(0.1f);
		Assert.Equal("You tapped an interactable object!", EngineHost.GuiText);
	}

	[Fact]
	public void HiddenSymbolTriggerIsNotHitAndPromptedOneIs()
	{
		Application.LoadLevel(1);
		Run(0.1f);
		var rail = Camera.main.GetComponent<CameraWaypoint>();
		var trigger = GameObject.Find("SymbolTrigger").GetComponent<SymbolTrigger>();
		var triangle = Stroke(400, 400, 330, 260, 470, 260, 400, 400);
		Reader.readGesture(triangle);
		Assert.Equal("triangle", Reader.gestureClass);
		// The trigger's symbol starts hidden, so a correct triangle presses nothing until
		// promptSymbol shows it; after that, drawing it hides the symbol and presses the rail.
		Assert.False(rail.IsPressed);
		trigger.promptSymbol();
		Reader.readGesture(triangle);
		Assert.True(trigger.hideSymbol);
		Assert.True(rail.IsPressed);
	}

	[Fact]
	public void RecordedTemplateIsLoadedByTheNextStart()
	{
		// A unique temporary data path keeps recorded templates out of the shipped set and apart
		// from other runs; it is deleted at the end.
		string data = Path.Combine(Path.GetTempPath(), "gesture-test-" + Path.GetRandomFileName());
		EngineHost.DataPath = data;
		Add<InputField>(Obj("InputField"), "text", "box").gameObject.SetActive(true);
		Player().gameObject.AddComponent<GestureReader>();
		Run(0.1f);
		var square = Stroke(100, 100, 300, 100, 300, 300, 100, 300, 100, 100);
		Reader.readGesture(square);
		Assert.Equal("failed", Reader.gestureClass);
		Reader.createTemplate();
		Reader.createTemplate("square");
		// Both calls write a file, so the folder holds exactly two.
		Assert.Equal(2, Directory.GetFiles(Path.Combine(data, "Resources", "GestureSets")).Length);
		var next = Reader.gameObject.AddComponent<GestureReader>();
		Run(0.1f);
		next.readGesture(square);
		// A new reader, started after the files exist, loads them and names the square after the
		// input field's text, "box".
		Assert.Equal("box", next.gestureClass);
		Directory.Delete(data, true);
	}

	[Fact]
	public void BrowserStepsThroughTemplatesAndStopsAtBothEnds()
	{
		GameObject g = Obj("Browser");
		var line = g.AddComponent<LineRenderer>();
		var name = g.AddComponent<Text>();
		var browser = Add<GestureReader1>(g, "lineRenderer", line, "templateName", name);
		g.SetActive(true);
		Run(0.1f);
		// The browser opens on the first template, circle, drawn through its 32 points.
		Assert.Equal("circle", name.text);
		Assert.Equal(32, line.positionCount);
		// Four steps forward from circle reach zigzag and one back reaches triangle; four more
		// back stop at circle instead of passing the start.
		for (int i = 0; i < 4; i++) browser.Next();
		Assert.Equal("zigzag", name.text);
		browser.Previous();
		Assert.Equal("triangle", name.text);
		for (int i = 0; i < 4; i++) browser.Previous();
		Assert.Equal("circle", name.text);
		// The line renderer draws the template's own points, checked here on the x of point 5.
		Assert.Equal(browser.trainingSet[0].Points[5].X, line.GetPosition(5).x);
	}

	[Fact]
	public void EachTemplateRedrawnMatchesItselfWellUnderTheThreshold()
	{
		var templates = Directory.GetFiles(Path.Combine(Program.SrcPath, "Resources", "GestureSets"))
			.Select(f => PDollarGestureRecognizer.GestureIO.ReadGesture(File.ReadAllText(f))).ToArray();
		foreach (var template in templates)
		{
			// Redrawn larger, elsewhere and unevenly: every third point only, shifted and shaken.
			var points = template.Points.Where((p, i) => i % 3 == 0)
				.Select((p, i) => new PDollarGestureRecognizer.Point(500 + 150 * p.X + (i % 2) * 4, 200 + 150 * p.Y, 1)).ToArray();
			var redrawn = new PDollarGestureRecognizer.Gesture(points);
			// However many points go in, the gesture is resampled to 32.
			Assert.Equal(32, redrawn.Points.Length);
			// The points are also centred on x 0, so the offset of 500 and the scale of 150 drop
			// out.
			Assert.Equal(0, redrawn.Points.Average(p => p.X), 3);
			// Each redrawn template must still classify as itself at threshold 0.2.
			Assert.Equal(template.Name, PDollarGestureRecognizer.PointCloudRecognizer.Classify(redrawn, templates, 0.2f));
		}
	}
}
