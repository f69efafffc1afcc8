/*
 * Runs a hangman round: picks a random word, shows one slot per letter, and checks each letter
 * block that enters its trigger. Each matching block fills every slot holding that letter, plays a
 * correct or wrong sound and is destroyed. When no slot shows "_", the win sound plays once and
 * the scene reloads after it ends. GetHint hands spawners a letter from the current word.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class Hangman : MonoBehaviour
{
    public AudioSource correctSound;
    public AudioSource wrongSound;
    public AudioSource winSound;

    string[] slots;
    bool won = false;
    bool reseting = false;

    string[] words = @"tempt
muscle
connect
eatable
turkey
glib
large
lock
better
salt
punch
flag
plant
cast
brake
rob
rinse
men
seemly
lush
secret
spiky
giraffe
lock
hissing
trees
curve
kitty
plough
whole
uppity
wide
lavish
pig
grape
fasten
scratch
stamp
claim
apparel
repair
happy".Split('\n');

    private string word = string.Empty;
    private System.Random r = new System.Random();

    // Start is called before the first frame update
    private void Reset()
    {
        won = false;
        // Random.Range with int arguments excludes the upper bound, so any index of words can be
        // picked.
        word = words[Random.Range(0, words.Length)];
        slots = new string[word.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = "_";
        }
    }

    void Start()
    {
        Reset();
    }

    // Update is called once per frame
    void Update()
    {
        if (slots.All(a => a != "_"))
        {
            won = true;
        }

        // reseting makes the win sound start only once, even though won stays true on later
        // frames.
        if (won && !reseting)
        {
            reseting = true;
            winSound.Play();
        }

        if (reseting && !winSound.isPlaying)
        {
            SceneManager.LoadScene("scene");
        }

        transform.GetChild(0).GetComponent<TextMesh>().text = string.Join(" ", slots);
    }

    public string GetHint()
    {
        // Before Reset has picked a word, the hint falls back to any random letter.
        if (word.Length <= 0)
        {
            return Form.RandomLetter();
        }
        char hint = word[r.Next(word.Length)];
        return new string(new char[] { hint }).ToUpper();
    }

    /// <summary>
    /// Matching ignores case and uses only the block's first character; for "better" and "t", slots
    /// 2 and 3 become "T", showing "_ _ T T _ _".
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Form f = other.gameObject.GetComponent<Form>();
        if (f != null)
        {
            if (word.ToLower().Contains(f.letter.ToLower()))
            {
                for (int i = 0; i < word.Length; i++)
                {
                    if (word.ToLower()[i] == f.letter.ToLower()[0])
                    {
                        slots[i] = f.letter.ToUpper();
                    }
                }
                correctSound.Play();
            }
            else
            {
                wrongSound.Play();
            }
            Destroy(other.gameObject);
        }
    }
}
