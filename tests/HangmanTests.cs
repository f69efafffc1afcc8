/*
 * Builds a hangman board with a trigger collider, a word text child and three sounds, then checks
 * block behaviour against it. One test drops letter blocks into the board, another has a spawner
 * place a block, and a third checks how blocks pick and show their letters. Board must run before
 * Word or Letters is read, since both go through the board field. The first test learns the word
 * only by sampling hints, so its checks hold whatever word the board picks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HangmanTests : Scene
{
    Hangman board;

    void Board()
    {
        // The board sits at (0, 1, 10), the same spot the first test uses for its blocks, so a new
        // block starts inside the trigger.
        var obj = Obj("Board", null, 0, 1, 10);
        obj.AddComponent<BoxCollider>().isTrigger = true;
        Obj("Word", obj).AddComponent<TextMesh>();
        board = obj.AddComponent<Hangman>();
        board.correctSound = obj.AddComponent<AudioSource>();
        board.wrongSound = obj.AddComponent<AudioSource>();
        board.winSound = obj.AddComponent<AudioSource>();
        // A one-second length lets a sound still report isPlaying during the short runs after a
        // block lands.
        board.correctSound.length = board.wrongSound.length = board.winSound.length = 1;
    }

    /// <summary>
    /// The board object has no TextMesh of its own, so the first one found is the one on the Word
    /// child.
    /// </summary>
    string Word => board.GetComponentsInChildren<TextMesh>()[0].text;

    // GetHint gives only letters of the word; enough draws give all of them.
    string[] Letters => Enumerable.Range(0, 300).Select(_ => board.GetHint()).Distinct().ToArray();

    [Fact]
    public void BlocksFillTheWordAndTheFullWordReloadsTheScene()
    {
        bool reloaded = false;
        SceneManager.Register("scene", () => reloaded = true);
        Board();
        // One short run lets the board set up its word before hints and text are read.
        Run(0.1f);
        var (letters, before) = (Letters, Word);
        Assert.Matches("^_( _)*$", before);
        // Takes the first alphabet letter missing from every sampled hint, so this block is
        // certainly wrong.
        var wrong = Block("ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()).First(c => !letters.Contains(c)), null, 0, 1, 10);
        Run(0.1f);
        // A destroyed Unity object compares equal to null, so wrong == null shows that the board
        // consumed the block.
        Assert.True(board.wrongSound.isPlaying && !board.correctSound.isPlaying && wrong == null);
        Assert.Equal(before, Word);

        foreach (var letter in letters)
        {
            int blanks = Word.Count(c => c == '_');
            // The block gets a lower-case letter while hints are upper case, so the match is
            // checked without regard to case.
            var block = Block(letter.ToLower(), null, 0, 1, 10);
            Run(0.1f);
            Assert.True(board.correctSound.isPlaying && block == null);
            Assert.Contains(letter, Word);
            // Letters is distinct and every blank is gone by the end, so one correct letter fills
            // all of its places at once.
            Assert.True(Word.Count(c => c == '_') < blanks);
        }
        Assert.DoesNotContain("_", Word);
        Assert.True(board.winSound.isPlaying);
        // 0.8 s is 24 frames and 0.3 s is 9 more, so the reload comes between 0.8 s and 1.1 s
        // after the win.
        Run(0.8f);
        Assert.False(reloaded);
        Run(0.3f);
        Assert.True(reloaded);
    }

    [Fact]
    public void ASpawnerMakesABlockWithAnUpperCaseHintAtHeightOne()
    {
        Board();
        var assets = Obj("Assets");
        assets.SetActive(false);
        // The prefab block lies under an inactive Assets object, and the spawner stands at y 7.
        // The block still ends up at height 1.
        Obj("Spawner", null, 3, 7, 4).AddComponent<FormSpawner>().prefab = Block(null, assets).gameObject;
        Run(0.1f);
        var block = Object.FindObjectOfType<Form>();
        Assert.True(block.transform.position == new Vector3(3, 1, 4));
        Assert.Matches("^[A-Z]$", block.letter);
        Assert.Contains(block.letter, Letters);
    }

    [Fact]
    public void ABlockGetsARandomLetterUnlessSetShowsItOnBothFacesAndStaysAboveTheFloor()
    {
        // Starting below the floor at y -3, this block must end at y 0.2.
        var random = Block(null, null, 0, -3, 0);
        var set = Block("Q");
        Run(0.1f);
        Assert.Matches("^[A-Z]$", random.letter);
        Assert.Equal(new[] { random.letter, random.letter }, random.GetComponentsInChildren<TextMesh>().Select(t => t.text));
        Assert.Equal("Q", set.letter);
        Assert.True(random.transform.position == new Vector3(0, 0.2f, 0));
    }
}
