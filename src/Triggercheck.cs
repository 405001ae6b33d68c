/*
 * Extends an endless track. When the player's collider enters this trigger, a random piece from
 * track is spawned 192 units beyond the current piece, and the trigger moves 192 units forward to
 * meet it. The old piece is destroyed five seconds later. Pieces are found through the Track tag,
 * so the current one is retagged before spawning. A coroutine started in Start also raises the
 * displayed score by one each second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Triggercheck : MonoBehaviour
{
    public Transform Char;
    public Transform[] track;
    public Transform postransform;
    public bool playing;
    public CharacterMotor motor;
    public GUIText score;

    public int intscore = 0;

    public int numberoftracks = 1;
    public int tracknr;

    int speed = 1;


    void Start()
    {


        Char = GameObject.FindWithTag("Player").transform;
        postransform = GameObject.FindWithTag("Track").transform;
        motor = (CharacterMotor)Char.gameObject.GetComponent("CharacterMotor");
        StartCoroutine(StartCycle());
    }

    void Update()
    {

    }

    IEnumerator OnTriggerEnter(Collider other)
    {
        if (other == Char.gameObject.collider)
        {
            postransform.gameObject.tag = "0";
            // Random.Range with int arguments excludes the upper bound, so this gives 0 to 3, and
            // track needs at least four entries.
            tracknr = UnityEngine.Random.Range(1, 5) - 1;
            print(tracknr);
            Instantiate((track[tracknr]), new Vector3(postransform.position.x, postransform.position.y, postransform.position.z + 192), Quaternion.identity);
            numberoftracks++;
            Vector3 triggerPos = transform.position;
            triggerPos.z = transform.position.z + 192;
            transform.position = triggerPos;
            yield return new WaitForSeconds(5);
           Destroy(postransform.gameObject);
            postransform = GameObject.FindWithTag("Track").transform;


        }

    }
    IEnumerator StartCycle()
    {
        while(true)
        {
            if (motor.movement.maxForwardSpeed < 25)
                motor.movement.maxForwardSpeed = motor.movement.maxForwardSpeed * 1.00f;
            else motor.movement.maxForwardSpeed = motor.movement.maxForwardSpeed / 1.00f;
            // The text is set before the increment, so it shows one less than intscore; the first
            // tick shows Score : 0.
            score.text = "Score : " + intscore;
            intscore += 1;
            speed += 1;

            yield return new WaitForSeconds(1);  
        }
     
    }
    static void Main() { }
}
