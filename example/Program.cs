// Does the engine's part for the scripts in src/: lays out the objects a scene would hold, sends
// Start, then for each typed line a click, key or editor action, one Update and the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // A script calling Application.Quit sets this flag. The loop checks it before reading
        // again, so the program ends right after the step that quit.
        bool quit = false;
        Application.quitting += () => quit = true;
        // The canvas comes back with Start already sent. The empty step then runs one frame
        // without input, so the first screen prints before anything is typed.
        var canvas = Start();
        Console.WriteLine(Step(canvas, "") + "\n");
        string line;
        // The loop also ends when input runs out, because ReadLine gives null at the end.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(canvas, line.Trim()) + "\n");
        }
        if (quit) Console.WriteLine("Application quit");
    }

    public static GameObject Start()
    {
        var canvas = Layout();
        // This reaches only behaviours under active objects, so the scripts on the hidden Menu and
        // Bests get no Start here. An exception stops the broadcast at the behaviour that threw
        // it, and Try prints the message.
        Try(() => canvas.BroadcastMessage("Start"));
        return canvas;
    }

    // A button's label, an Escape or a [ContextMenu] action's name, then one frame; gives the screen.
    public static string Step(GameObject canvas, string line)
    {
        // Only buttons under active objects are searched, so a button on a hidden view cannot be
        // clicked. The first button whose label equals the line wins.
        var button = canvas.transform.GetComponentsInChildren<Button>().FirstOrDefault(b => Label(b) == line);
        if (button != null)
        {
            // A button that is not interactable, drawn as [Bests-], still takes the line, so no
            // context-menu action is tried either.
            if (button.interactable) Try(button.onClick.Invoke);
        }
        else
        {
            // Inactive objects are included here, so an action on a hidden object such as Menu
            // still runs. Every public method whose ContextMenu name matches the line is called.
            foreach (var behaviour in canvas.transform.GetComponentsInChildren<MonoBehaviour>(true))
            {
                foreach (var method in behaviour.GetType().GetMethods())
                {
                    if (method.GetCustomAttribute<ContextMenu>()?.menuItem == line)
                    {
                        // DoNotWrapExceptions lets Try print the script's own message rather than
                        // a TargetInvocationException.
                        Try(() => method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null));
                    }
                }
            }
        }
        // The key is set only around this one Update, so GetKeyUp reports Escape for exactly one
        // frame. Click and context-menu handlers above run before it and never see the key.
        Input.keyUp = line == "Escape" ? KeyCode.Escape : KeyCode.None;
        Try(() => canvas.BroadcastMessage("Update"));
        Input.keyUp = KeyCode.None;
        var screen = new List<string>();
        Draw(canvas, screen);
        return string.Join("\n", screen);
    }

    // The objects a scene would hold, with their fields set as the scene sets them.
    public static GameObject Layout()
    {
        // Menu and Bests start hidden, so the first screen is Cards. No OnEnable fires during
        // layout, because SetActive(true) on a new object never changes whether it is active in
        // the hierarchy.
        var canvas = new GameObject("Canvas");
        var cards = Add(canvas, "Cards");
        var groups = Add(cards, "Groups");
        var menu = Add(canvas, "Menu", false);
        var bests = Add(canvas, "Bests", false);
        var list = Add(bests, "List");

        var card = View(cards, menu);
        // The panel, Prev and Next each get their own PanelNext with the same targets, and only
        // Next pages forward.
        foreach (var (obj, forwardDir) in new[] { (card.panel, false), (card.prev, false), (card.next, true) })
        {
            var pager = obj.AddComponent<PanelNext>();
            pager.targetImage = card.panel.GetComponent<Image>();
            pager.text = card.caption;
            pager.progressText = card.progress;
            pager.buttonBest = card.best;
            pager.buttonSimple = card.simple;
            pager.forwardDir = forwardDir;
            // The panel has no Button, so the ?. skips it and its PanelNext gets no click of its
            // own.
            obj.GetComponent<Button>()?.onClick.AddListener(pager.OnClick);
        }
        // This listener is added after View's swap listener, so a click first swaps Best and
        // Simple and only then reaches the panel's handler.
        card.best.GetComponent<Button>().onClick.AddListener(card.panel.GetComponent<PanelNext>().OnClickBest);
        card.simple.GetComponent<Button>().onClick.AddListener(card.panel.GetComponent<PanelNext>().OnClickSimple);
        var group = AddButton(groups, "Group", "Group");
        // Draw prints a * after the label while this Outline is enabled, which is how the selected
        // group shows on the screen.
        group.GetComponentInChildren<Text>().gameObject.AddComponent<Outline>();
        var buttonNext = group.gameObject.AddComponent<ButtonNext>();
        buttonNext.panel = card.panel;
        buttonNext.text = card.caption;
        buttonNext.progressText = card.progress;
        var select = group.gameObject.AddComponent<ButtonSelect>();
        select.active = true;
        select.selectColor = new Color(1, 0.8f, 0.2f);
        select.selectText = Color.white;
        select.noSelectText = new Color(0, 0, 0);
        group.onClick.AddListener(buttonNext.OnClick);
        group.onClick.AddListener(select.OnClickButton);
        var manager = cards.AddComponent<ManagerDataBase>();
        manager.tableName = "cards";
        manager.panel = card.panel;
        // If a script passes this button to Instantiate, the stub points the copy's click
        // listeners at the copied ButtonNext and ButtonSelect rather than at these.
        manager.prefabButton = group.gameObject;

        // These components sit on Menu, which starts hidden, so they get no Start from
        // Program.Start and no Update until Menu is shown.
        menu.AddComponent<Quit>();
        menu.AddComponent<DeletePlayPrefs>();
        AddButton(menu, "Cards").onClick.AddListener(Show(menu, cards));
        var bestsButton = AddButton(menu, "Bests");
        bestsButton.gameObject.AddComponent<ButtonBest>();
        // Showing Bests sends OnEnable to everything under it, PanelBests included, every time it
        // opens.
        bestsButton.onClick.AddListener(Show(menu, bests));
        var quit = AddButton(menu, "Quit");
        quit.onClick.AddListener(quit.gameObject.AddComponent<ButtonQuit>().OnClick);

        var best = View(bests, menu);
        // The wiring is the same as for Cards, except that PanelBestNext names its picture field
        // image.
        foreach (var (obj, forwardDir) in new[] { (best.panel, false), (best.prev, false), (best.next, true) })
        {
            var pager = obj.AddComponent<PanelBestNext>();
            pager.image = best.panel.GetComponent<Image>();
            pager.text = best.caption;
            pager.progressText = best.progress;
            pager.buttonBest = best.best;
            pager.buttonSimple = best.simple;
            pager.forwardDir = forwardDir;
            obj.GetComponent<Button>()?.onClick.AddListener(pager.OnClick);
        }
        best.best.GetComponent<Button>().onClick.AddListener(best.panel.GetComponent<PanelBestNext>().OnClickBest);
        best.simple.GetComponent<Button>().onClick.AddListener(best.panel.GetComponent<PanelBestNext>().OnClickSimple);
        var favourite = AddButton(list, "Favourite", "Favourite");
        var buttonBestNext = favourite.gameObject.AddComponent<ButtonBestNext>();
        buttonBestNext.panel = best.panel;
        buttonBestNext.text = best.caption;
        buttonBestNext.progressText = best.progress;
        favourite.onClick.AddListener(buttonBestNext.OnClick);
        var panelBests = bests.AddComponent<PanelBests>();
        panelBests.managerDataBase = manager;
        panelBests.panelBestNext = best.panel;
        panelBests.prefabButton = favourite.gameObject;
        panelBests.content = list;
        panelBests.buttonBest = best.best;
        panelBests.buttonSimple = best.simple;
        panelBests.text = best.caption;
        return canvas;
    }

    // What Cards and Bests both hold: the picture, Prev and Next, the captions, the stars that swap
    // on a click, and Back to the menu.
    static (GameObject panel, GameObject prev, GameObject next, Text caption, Text progress, GameObject best, GameObject simple) View(GameObject view, GameObject menu)
    {
        var panel = Add(view, "Panel");
        panel.AddComponent<Image>();
        var prev = AddButton(view, "Prev").gameObject;
        var next = AddButton(view, "Next").gameObject;
        var caption = Add(view, "Caption").AddComponent<Text>();
        var progress = Add(view, "Progress").AddComponent<Text>();
        var best = AddButton(view, "Best").gameObject;
        var simple = AddButton(view, "Simple").gameObject;
        // Both stars start hidden. The listeners below only swap them, so which one shows first is
        // left to the scripts.
        best.SetActive(false);
        simple.SetActive(false);
        // Clicking the star that is shown hides it and shows the other, so Simple turns into Best.
        best.GetComponent<Button>().onClick.AddListener(Show(best, simple));
        simple.GetComponent<Button>().onClick.AddListener(Show(simple, best));
        var back = AddButton(view, "Back");
        back.gameObject.AddComponent<ButtonBack>();
        // Back hides the whole view and shows Menu, which sends OnEnable to Menu's scripts.
        back.onClick.AddListener(Show(view, menu));
        return (panel, prev, next, caption, progress, best, simple);
    }

    static GameObject Add(GameObject parent, string name, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent.transform);
        obj.SetActive(active);
        return obj;
    }

    // A button, with a child Text when it has a label.
    static Button AddButton(GameObject parent, string name, string label = null)
    {
        var button = Add(parent, name).AddComponent<Button>();
        if (label != null) Add(button.gameObject, "Label").AddComponent<Text>().text = label;
        return button;
    }

    static Action Show(GameObject hide, GameObject show)
    {
        // The hide runs first. OnEnable fires only if the shown object was not already active in
        // the hierarchy.
        return () =>
        {
            hide.SetActive(false);
            show.SetActive(true);
        };
    }

    static string Label(Button button)
    {
        // The label is the first active Text under the button. Prev has none, so it is labelled by
        // its name, Prev.
        return button.GetComponentInChildren<Text>()?.text ?? button.gameObject.name;
    }

    // Each active object in order: a button as [label], an Image as its picture, any other Text.
    static void Draw(GameObject obj, List<string> screen)
    {
        var button = obj.GetComponent<Button>();
        if (button != null)
        {
            // A selected group prints as [animals*], and a Bests button that cannot be clicked
            // prints as [Bests-]. Returning here keeps the button's own label Text from printing
            // as a second line.
            screen.Add("[" + Label(button) + (button.GetComponentInChildren<Outline>()?.enabled == true ? "*" : "") + (button.interactable ? "" : "-") + "]");
            return;
        }
        // The picture is the sprite's name, which the stub's Resources.Load sets to the loaded
        // path. Without a sprite the line is just "picture: ".
        if (obj.GetComponent<Image>() != null) screen.Add("picture: " + obj.GetComponent<Image>().sprite?.name);
        if (obj.GetComponent<Text>() != null) screen.Add(obj.GetComponent<Text>().text);
        foreach (Transform child in obj.transform)
        {
            if (child.gameObject.activeSelf) Draw(child.gameObject, screen);
        }
    }

    /// <summary>
    /// Try prints the message and goes on, so one failing script does not end the run.
    /// </summary>
    static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("exception: " + e.Message);
        }
    }
}
