using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HangmanTests : Scene
{
    Hangman board;

    Hangman Board()
    {
        var obj = Obj("Board", null, 0, 1, 10);
        obj.AddComponent<BoxCollider>().isTrigger = true;
        Obj("Word", obj).AddComponent<TextMesh>();
        board = obj.AddComponent<Hangman>();
        board.correctSound = Obj("Correct", obj).AddComponent<AudioSource>();
        board.wrongSound = Obj("Wrong", obj).AddComponent<AudioSource>();
        board.winSound = Obj("Win", obj).AddComponent<AudioSource>();
        board.correctSound.length = board.wrongSound.length = 0.5f;
        board.winSound.length = 2;
        return board;
    }

    string Word => board.transform.GetChild(0).GetComponent<TextMesh>().text;

    // GetHint gives only letters of the word; enough draws give all of them.
    string[] Letters => Enumerable.Range(0, 300).Select(_ => board.GetHint()).Distinct().ToArray();

    void IntoBoard(Form block)
    {
        block.transform.position = board.transform.position;
        Engine.Step(1 / 30f);
    }

    [Fact]
    public void BlocksFillTheWordAndTheFullWordReloadsTheScene()
    {
        bool reloaded = false;
        SceneManager.Register("scene", () => reloaded = true);
        Board();
        Run(0.1f);
        Assert.Matches("^_( _)*$", Word);
        var letters = Letters;
        Assert.All(letters, l => Assert.Equal(l.ToUpper(), l));

        var wrong = Block("ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()).First(c => !letters.Contains(c)));
        Run(0.1f);
        var before = Word;
        IntoBoard(wrong);
        Assert.True(board.wrongSound.isPlaying);
        Assert.False(board.correctSound.isPlaying);
        Run(0.1f);
        Assert.Equal(before, Word);
        Assert.True(wrong == null);

        foreach (var letter in letters)
        {
            int blanks = Word.Count(c => c == '_');
            var block = Block(letter.ToLower());
            Run(0.1f);
            IntoBoard(block);
            Assert.True(board.correctSound.isPlaying);
            Run(0.1f);
            Assert.True(block == null);
            Assert.Contains(letter, Word);
            Assert.True(Word.Count(c => c == '_') < blanks);
        }
        Assert.DoesNotContain("_", Word);
        Assert.True(board.winSound.isPlaying);
        Run(1.5f);
        Assert.False(reloaded);
        Run(1);
        Assert.True(reloaded);
    }

    [Fact]
    public void ASpawnerMakesABlockWithAHintLetterAtHeightOne()
    {
        Board();
        var assets = Obj("Assets");
        assets.SetActive(false);
        var spawner = Obj("Spawner", null, 3, 7, 4).AddComponent<FormSpawner>();
        spawner.prefab = Block(null, assets).gameObject;
        Run(0.1f);
        var block = Object.FindObjectOfType<Form>();
        Assert.True(block.transform.position == new Vector3(3, 1, 4));
        Assert.Contains(block.letter, Letters);
        Assert.Equal(new[] { block.letter, block.letter }, Faces(block));
    }

    [Fact]
    public void ABlockGetsARandomLetterUnlessSetAndComesBackAboveTheFloor()
    {
        var random = Block(null, null, 0, -3, 0);
        var set = Block("Q");
        Run(0.1f);
        Assert.Matches("^[A-Z]$", random.letter);
        Assert.Equal(new[] { random.letter, random.letter }, Faces(random));
        Assert.Equal(new[] { "Q", "Q" }, Faces(set));
        Assert.True(random.transform.position == new Vector3(0, 0.2f, 0));
    }
}
