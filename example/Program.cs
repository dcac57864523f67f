// The game's start: plays the engine's part and nothing more. It adds the scenes, loads scene 0 and
// reads one command a line until input ends:
//   Type.Method [argument]   what a button's click does, on the active component of that type
//   wait SECONDS             runs that many seconds of 0.02 s frames
//   show                     the screen as text, and the PlayerPrefs
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Registers the scenes and loads build index 0. Each input line then goes through Run, which sends
// it to Click, a wait loop or Show. Every failure is printed as one line starting with "!", so a
// bad command never ends the loop. Click reaches script methods through reflection, which wraps
// their exceptions, so those are unwrapped to show the script's own message.
Scenes.Add();
SceneManager.LoadScene(0);
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		Run(line.Trim());
	}
	catch (Exception e)
	{
		// method.Invoke in Click wraps a script's exception in TargetInvocationException, so its
		// inner exception carries the useful message.
		Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message);
	}
}

static void Run(string line)
{
	// At most two pieces, so the argument may itself contain spaces: "GiftManager.PaySuccess 12"
	// gives ["GiftManager.PaySuccess", "12"]. A blank line gives no words and is ignored.
	string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) return;
	string argument = words.Length > 1 ? words[1] : null;
	if (words[0] == "wait")
	{
		// The frame count does not depend on Time.timeScale: "wait 0.5" gives 0.5 / 0.02 = 25
		// frames. A missing number makes float.Parse throw, and the main loop prints that.
		int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / 0.02);
		for (int i = 0; i < frames; i++) EngineHost.Frame();
	}
	else if (words[0] == "show") Show();
	else Click(words[0], argument);
}

static void Click(string command, string argument)
{
	string[] names = command.Split('.');
	// Only a "Type.Method" pair is looked up, and only in the assembly holding GiftManager, by
	// full name. Anything else, such as "A.B.C", is rejected here.
	Type type = names.Length == 2 ? typeof(GiftManager).Assembly.GetType(names[0]) : null;
	if (type == null) throw new ArgumentException("unknown type or command: " + command);
	// The first public method with that name is taken, so an overload cannot be chosen.
	MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == names[1]) ?? throw new ArgumentException("unknown method: " + command);
	// Only components on active, non-prefab objects are found, so a script on a hidden canvas
	// cannot be clicked.
	Object target = Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + names[0] + " in this scene");
	// The one argument string is converted separately for every parameter; a method with no
	// parameters ignores it.
	object[] arguments = method.GetParameters().Select(p => Argument(p.ParameterType, argument)).ToArray();
	object result = method.Invoke(target, arguments);
	// A non-void result is printed, for example True or False from
	// GameInitScript.ShowAddSpeedBoard.
	if (method.ReturnType != typeof(void)) Console.WriteLine(result);
}

static object Argument(Type type, string argument)
{
	// A GameObject parameter may be left out and then receives null. Otherwise it is looked up by
	// name among the scene objects, inactive ones included.
	if (type == typeof(GameObject)) return argument == null ? null : EngineHost.Find(argument) ?? throw new ArgumentException("no object named " + argument);
	if (argument == null) throw new ArgumentException("needs an argument of type " + type.Name);
	// An enum is parsed by member name, such as "GameOver". Other types use the invariant culture,
	// so "0.5" parses the same under any locale.
	return type.IsEnum ? Enum.Parse(type, argument) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
}

static void Show()
{
	Scene scene = SceneManager.GetActiveScene();
	Console.WriteLine("scene " + scene.buildIndex + " " + scene.name + "; time scale " + Time.timeScale + "; volume " + AudioListener.volume
		+ (AudioListener.pause ? " paused" : "") + "; quality " + QualitySettings.GetQualityLevel());
	foreach (GameObject go in EngineHost.SceneObjects)
	{
		string state = go.activeInHierarchy ? "on" : "off";
		Text text = go.GetComponent<Text>();
		if (text) state += ", text \"" + text.text + "\" " + text.color;
		Slider slider = go.GetComponent<Slider>();
		if (slider) state += ", slider " + slider.value;
		Image image = go.GetComponent<Image>();
		if (image) state += ", sprite " + (image.sprite ? image.sprite.name : "none");
		Button button = go.GetComponent<Button>();
		if (button) state += button.enabled ? ", button enabled" : ", button disabled";
		Animator animator = go.GetComponent<Animator>();
		if (animator) state += ", BarEnabled " + animator.GetBool("BarEnabled");
		Console.WriteLine("  " + go.name + ": " + state + ", at " + go.transform.position);
	}
	// The keys come out sorted, since the stub keeps PlayerPrefs in a SortedDictionary.
	foreach (var pref in EngineHost.Prefs) Console.WriteLine("  PlayerPrefs " + pref.Key + " = " + pref.Value);
}
