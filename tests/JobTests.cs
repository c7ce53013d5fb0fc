/*
 * Drives the whole program as a user would, through Program.Start and Program.Step, and checks the
 * text screens that follow clicks on labels, the Escape key and context-menu actions. xUnit makes
 * a new instance for each test, so every test starts from a fresh canvas and from PlayerPrefs
 * cleared in memory. Favourites are set either directly with OvveridePlayPrefs.SetBool or through
 * the Simple and Best buttons. The scripts read them back, and so do the assertions. A canvas
 * persists across the Type calls within one test, so each call continues from the previous screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each job as a user runs it: the layout from example/, started, then typed clicks and keys.
public class JobTests
{
    private GameObject canvas;

    public JobTests()
    {
        // PlayerPrefs is static, so clearing it here keeps favourites set by one test out of the
        // next.
        PlayerPrefs.DeleteAll();
        canvas = Program.Start();
    }

    // Types each line, one frame apiece, and gives the last screen.
    private string Type(params string[] lines)
    {
        // The empty first step draws a screen even when no lines are given. Each later line is one
        // more frame, and only the last screen is returned.
        return lines.Aggregate(Program.Step(canvas, ""), (screen, line) => Program.Step(canvas, line));
    }

    [Fact]
    public void StartUpShowsTheGroupsInTableOrderAndOpensTheFirst()
    {
        Assert.Equal("[animals*]\n[plants]\npicture: cat\n[Prev]\n[Next]\nCat\r\nA small hunter\n1 / 3\n[Simple]\n[Back]", Type());
        // An empty caption keeps the group in its own column.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "blank.csv"), "sprite,caption,caption2,group\r\ncat,,A small hunter,animals\r\n");
        // This is a second canvas whose manager is pointed at the new table before Start is
        // broadcast by hand, which is the step Program.Start would do.
        canvas = Program.Layout();
        canvas.GetComponentInChildren<ManagerDataBase>().tableName = "blank";
        canvas.BroadcastMessage("Start");
        // The empty caption prints as an empty line before the second caption, and only one card
        // is counted.
        Assert.Equal("[animals*]\npicture: cat\n[Prev]\n[Next]\n\r\nA small hunter\n1 / 1\n[Simple]\n[Back]", Type());
    }

    [Fact]
    public void ChoosingAGroupOpensItsFirstCardAndMovesTheHighlight()
    {
        // The key is stored before the first frame, so the oak card shows Best as soon as plants
        // opens.
        OvveridePlayPrefs.SetBool("oak", true);
        Assert.StartsWith("[animals]\n[plants*]\npicture: oak\n[Prev]\n[Next]\nOak\r\nA tall tree\n1 / 2\n[Best]", Type("plants"));
        Assert.Contains("Fern\r\nA shade plant\n2 / 2", Type("Next", "plants"));
    }

    [Fact]
    public void NextAndPrevPageTheFirstGroupAndWrap()
    {
        Assert.Contains("picture: dog\n[Prev]\n[Next]\nDog\r\nA loyal friend\n2 / 3", Type("Next"));
        // Choosing the group already shown keeps its page: the step before left it on 2 / 3.
        Assert.Contains("2 / 3", Type("animals"));
        // From 2 / 3, two Nexts go to 3 / 3 and then wrap to 1 / 3.
        Assert.Contains("Cat\r\nA small hunter\n1 / 3", Type("Next", "Next"));
        // Prev on the first card wraps to the last.
        Assert.Contains("Owl\r\nA night bird\n3 / 3", Type("Prev"));
    }

    [Fact]
    public void SimpleAndBestMarkAndUnmarkAFavouriteThatANewStartShows()
    {
        Assert.EndsWith("[Best]\n[Back]", Type("Simple"));
        // A new canvas shares the same in-memory PlayerPrefs, so the favourite set by Simple
        // survives the restart.
        canvas = Program.Start();
        Assert.EndsWith("[Best]\n[Back]", Type());
        Assert.EndsWith("[Simple]\n[Back]", Type("Best"));
        canvas = Program.Start();
        Assert.EndsWith("[Simple]\n[Back]", Type());
    }

    [Fact]
    public void BestsOpensOnlyOnceAFavouriteExists()
    {
        // Bests cannot be clicked yet, so the line does nothing and the menu stays.
        Assert.Equal("[Cards]\n[Bests-]\n[Quit]", Type("Back", "Bests"));
        Assert.Equal("[Cards]\n[Bests]\n[Quit]", Type("Cards", "Simple", "Back"));
    }

    [Fact]
    public void TheFavouritesListHoldsTheMarkedCardsOfTheTableAndIsRebuiltOnOpening()
    {
        // ghost is marked but is not a card in the table, so it never appears in the list.
        OvveridePlayPrefs.SetBool("ghost", true);
        Assert.StartsWith("[Cat]\n[Fern]\npicture:", Type("Simple", "plants", "Next", "Simple", "Back", "Bests"));
        Assert.StartsWith("[Cat]\npicture:", Type("Back", "Cards", "Best", "Back", "Bests"));
    }

    [Fact]
    public void AFavouriteOpensPagesAndIsUnmarkedWithBest()
    {
        Type("Simple", "Next", "Simple", "plants", "Next", "Simple", "Back", "Bests");
        Assert.Contains("picture: fern\n[Prev]\n[Next]\nFern\r\nA shade plant\n3 / 3\n[Best]", Type("Cat", "Prev"));
        Assert.Contains("Cat\r\nA small hunter\n1 / 3", Type("Next"));
        Assert.StartsWith("[Cat]\n[Fern]\npicture: dog", Type("Dog", "Best"));
        Assert.Contains("2 / 3\n[Simple]", Type());
        Assert.False(OvveridePlayPrefs.GetBool("dog"));
    }

    [Fact]
    public void EscapeGoesBackAndQuitsOnTheMenuAsTheQuitButtonDoes()
    {
        // Program.Main's own quitting handler is not attached here, so only this counter sees
        // quits.
        int quits = 0;
        Action quit = () => quits++;
        Application.quitting += quit;
        try
        {
            // Escape on Cards and then on Bests only goes back to the menu, without quitting.
            Assert.Equal("[Cards]\n[Bests]\n[Quit]", Type("Simple", "Escape", "Bests", "Escape"));
            Assert.Equal(0, quits);
            Type("Escape");
            Assert.Equal(1, quits);
            Type("Quit");
            Assert.Equal(2, quits);
        }
        finally
        {
            // The event is static, so the handler is removed to keep later tests from counting
            // into it.
            Application.quitting -= quit;
        }
    }

    [Fact]
    public void DeleteSavesWipesTheFavourites()
    {
        Assert.Equal("[Cards]\n[Bests-]\n[Quit]", Type("Simple", "Delete Saves", "Back"));
        Assert.Null(OvveridePlayPrefs.GetAllKeys(true));
    }
}
