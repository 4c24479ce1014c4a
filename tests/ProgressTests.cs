using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressLastsFromRunToRunInThePrefsFile()
    {
        Play.Start("Game", ("TutorialCompleted", 1));
        Play.Do("click ShopButton", "click BuyToken0");
        string file = Engine.PrefsFile;
        // A new path to the same file: the next run reads PlayerPrefs from the file, as a new process would.
        Engine.PrefsFile = Path.GetFullPath(file);
        try
        {
            Host.Start("Game");
            Assert.Equal("6", Play.Text("CommonCount"));
            Assert.Equal("75", Play.Text("Money"));
        }
        finally
        {
            Engine.PrefsFile = file;
        }
    }
}
