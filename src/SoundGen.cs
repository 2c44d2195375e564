using UnityEngine;

public class SoundGen : MonoBehaviour
{

    public int position = 0;

    AudioClip myClip;



    public float offset;

    public int samplerate = 44100;
    public float frequency = 440;

    System.Random RandomNumber = new System.Random();

    // Use this for initialization
    void Start()
    {
        // Creates the audioclip
        myClip = AudioClip.Create("MySinusoid", samplerate * 2, 1, samplerate, true, OnAudioRead, OnAudioSetPosition);

    }



    void Update()
    {



        // GetKeyDown is true only on the frame the key goes down, so the clip plays through.
        if (Input.GetKeyDown(KeyCode.A))
        {
            
            AudioSource aud = GetComponent<AudioSource>();
            aud.clip = myClip;
            aud.Play();
            aud.volume = 0.1f;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            AudioSource aud = GetComponent<AudioSource>();
            aud.clip = myClip;
            aud.Play();
            aud.volume = 0.1f;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {

        }





    }

    void OnAudioRead(float[] data)
    {


        int i = 0;



        for (i = 0; i < data.Length; i++)
        {
            // Each sample is uniform in [offset−1, offset+1). An offset of 0 gives noise in −1 to
            // 1.
            data[i] = offset - 1 + (float)RandomNumber.NextDouble() * 2;
            frequency *= 10;
        }




    }

    // Changes the position of reading and writing...

    void OnAudioSetPosition(int newPosition)
    {
        // Unity calls this when playback seeks or loops.
        position = newPosition;
    }











}
