using System.Collections.Generic;
using UnityEngine;

public class FormSpawner : MonoBehaviour
{
    public GameObject prefab;


    private List<Form> forms;

    // Start is called before the first frame update
    void Start()
    {
        forms = new List<Form>();
        Spawn();
    }

    void Spawn()
    {
        var f = Instantiate(prefab, new Vector3(transform.position.x, 1, transform.position.z), transform.rotation, transform.parent).GetComponent<Form>();
        // If this runs before Hangman's Start, the word is still empty and GetHint returns a
        // random letter.
        f.letter = FindObjectOfType<Hangman>().GetHint();
        forms.Add(f);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
