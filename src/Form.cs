using System.Linq;
using UnityEngine;

public class Form : MonoBehaviour
{
    private const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    public string letter = null;
    
    // Start is called before the first frame update
    void Start()
    {
        if (string.IsNullOrEmpty(letter))
        {
            letter = RandomLetter();
        }
    }

    public static string RandomLetter()
    {
        // Repeating the alphabet once and picking one character yields a one-letter string, e.g.
        // "Q".
        string result = new string(Enumerable.Repeat(letters, 1)
            .Select(s => s[Random.Range(0, s.Length)]).ToArray());
        return result;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;
        if (position.y < 0)
        {
            // fix if go through the floor
            transform.position = new Vector3(transform.position.x,0.2f, transform.position.z);
        }
        // Both faces are refreshed every frame, so a letter set after Start still shows.
        transform.GetChild(0).GetComponent<TextMesh>().text = letter;
        transform.GetChild(1).GetComponent<TextMesh>().text = letter;
    }
}
