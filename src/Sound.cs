/*
 * Plays songs one step per Play call, picking each song at random, and plays a separate lose
 * sound. Awake loads every note clip from Resources into tones and builds musics, where each song
 * is a list of steps and each step names the notes to sound together. Play looks up the current
 * step, plays its notes on this object's AudioSources and advances. At a song's end it calls
 * reset, which picks a random song and rewinds to step 0. Play and reset change only
 * currentMusicIndex and currentToneIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound : MonoBehaviour {
	/// <summary>
	/// Every AudioSource on this object; the n-th note of a step plays on speakers[n], so chord
	/// steps need as many sources as notes, which is two in the songs below.
	/// </summary>
	private AudioSource[] speakers;
	
	/// <summary>
	/// Note key to clip, filled once in Awake.
	/// </summary>
	private Dictionary<string,AudioClip> tones;
	/// <summary>
	/// Songs as arrays of steps; each step is an array of note keys sounded together. A key absent
	/// from tones throws in Play, which then skips the rest of that step.
	/// </summary>
	private List<string[][]> musics;
	/// <summary>
	/// Song and step position; both start at 0, so song 0 plays first unless reset runs before the
	/// first Play.
	/// </summary>
	private int currentMusicIndex;
	private int currentToneIndex;
	
	private AudioClip loseClip;

	// Use this for initialization
	void Awake () {
		// Awake runs before any Start, so the clip and song tables are filled before other
		// components' Start can call Play.
		this.speakers = this.GetComponents<AudioSource>();
		
		// Resources.Load returns null for a missing path, and 'as' yields null for a non-clip
		// asset, so a bad path leaves a null clip rather than throwing here.
		this.loseClip = Resources.Load("Sounds/Lose") as AudioClip;
		
		this.tones = new Dictionary<string, AudioClip>();
		// Key notation, matching the paths: a bare letter is octave 3, each apostrophe raises one
		// octave, a trailing dot lowers one and # marks the sharp, so "C''#" loads Sounds/C5# and
		// "B." loads Sounds/B2.
		this.tones["A"] = Resources.Load("Sounds/A3") as AudioClip;
		this.tones["A#"] = Resources.Load("Sounds/A3#") as AudioClip;
		this.tones["A\'"] = Resources.Load("Sounds/A4") as AudioClip;
		this.tones["A\'#"] = Resources.Load("Sounds/A4#") as AudioClip;
		this.tones["B."] = Resources.Load("Sounds/B2") as AudioClip;
		this.tones["B"] = Resources.Load("Sounds/B3") as AudioClip;
		this.tones["B\'"] = Resources.Load("Sounds/B4") as AudioClip;
		this.tones["C"] = Resources.Load("Sounds/C3") as AudioClip;
		this.tones["C#"] = Resources.Load("Sounds/C3#") as AudioClip;
		this.tones["C\'"] = Resources.Load("Sounds/C4") as AudioClip;
		this.tones["C\'#"] = Resources.Load("Sounds/C4#") as AudioClip;
		this.tones["C\'\'"] = Resources.Load("Sounds/C5") as AudioClip;
		this.tones["C\'\'#"] = Resources.Load("Sounds/C5#") as AudioClip;
		this.tones["D"] = Resources.Load("Sounds/D3") as AudioClip;
		this.tones["D#"] = Resources.Load("Sounds/D3#") as AudioClip;
		this.tones["D\'"] = Resources.Load("Sounds/D4") as AudioClip;
		this.tones["D\'#"] = Resources.Load("Sounds/D4#") as AudioClip;
		this.tones["D\'\'"] = Resources.Load("Sounds/D5") as AudioClip;
		this.tones["D\'\'#"] = Resources.Load("Sounds/D5#") as AudioClip;
		// Highest key loaded; it appears once, as the final step of the fourth song.
		this.tones["D\'\'\'"] = Resources.Load("Sounds/D6") as AudioClip;
		this.tones["E"] = Resources.Load("Sounds/E3") as AudioClip;
		this.tones["E\'"] = Resources.Load("Sounds/E4") as AudioClip;
		this.tones["E\'\'"] = Resources.Load("Sounds/E5") as AudioClip;
		this.tones["F"] = Resources.Load("Sounds/F3") as AudioClip;
		this.tones["F#"] = Resources.Load("Sounds/F3#") as AudioClip;
		this.tones["F\'"] = Resources.Load("Sounds/F4") as AudioClip;
		this.tones["F\'#"] = Resources.Load("Sounds/F4#") as AudioClip;
		// Only the sharp exists in this octave; no plain "F''" key is loaded, so a song using it
		// would hit the missing-key case in Play.
		this.tones["F\'\'#"] = Resources.Load("Sounds/F5#") as AudioClip;
		this.tones["G"] = Resources.Load("Sounds/G3") as AudioClip;
		this.tones["G#"] = Resources.Load("Sounds/G3#") as AudioClip;
		this.tones["G\'"] = Resources.Load("Sounds/G4") as AudioClip;
		this.tones["G\'#"] = Resources.Load("Sounds/G4#") as AudioClip;
		this.tones["G\'\'"] = Resources.Load("Sounds/G5") as AudioClip;
		
		// Eight songs are added below, so reset picks among indices 0 to 7.
		this.musics = new List<string[][]>();
		// Single-note melody: every step plays one clip on speakers[0].
		this.musics.Add(new string[][] {new string[]{"B"},new string[]{"B"},new string[]{"C\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"C\'"},new string[]{"B"},new string[]{"A"},
										new string[]{"G"},new string[]{"G"},new string[]{"A"},new string[]{"B"},new string[]{"B"},new string[]{"A"},new string[]{"A"},new string[]{"B"},
										new string[]{"B"},new string[]{"C\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"C\'"},new string[]{"B"},new string[]{"A"},new string[]{"G"},
										new string[]{"G"},new string[]{"A"},new string[]{"B"},new string[]{"A"},new string[]{"G"},new string[]{"G"},new string[]{"A"},new string[]{"A"},
										new string[]{"B"},new string[]{"C\'"},new string[]{"A"},new string[]{"B"},new string[]{"C\'"},new string[]{"B"},new string[]{"G"},new string[]{"A"},
										new string[]{"B"},new string[]{"C\'"},new string[]{"B"},new string[]{"A"},new string[]{"G"},new string[]{"A"},
										new string[]{"D"},new string[]{"B"},new string[]{"B"},new string[]{"C\'"},new string[]{"D"},new string[]{"D"},new string[]{"C\'"},new string[]{"B"},
										new string[]{"A"},new string[]{"G"},new string[]{"G"},new string[]{"A"},new string[]{"B"},new string[]{"A"},new string[]{"G"},new string[]{"G"}});
		// Later steps hold pairs such as {"G'","B'"}, which Play sends to speakers[0] and
		// speakers[1] in the same call.
		this.musics.Add(new string[][] {new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},new string[]{"B"},new string[]{"C\'#"},new string[]{"D\'"},
										new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},new string[]{"B"},new string[]{"C\'#"},new string[]{"D\'"},new string[]{"C\'#"},
										new string[]{"B"},new string[]{"A"},new string[]{"B"},new string[]{"C\'#"},new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},
										new string[]{"E\'"},new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},new string[]{"C\'#"},new string[]{"D\'"},new string[]{"E\'"},
										new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},
										new string[]{"C\'#"},new string[]{"D\'"},new string[]{"E\'"},new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},new string[]{"C\'#"},
										new string[]{"D\'"},new string[]{"C\'#"},new string[]{"D\'"},new string[]{"D\'#"},new string[]{"E\'"},
										new string[]{"G\'","B\'"},new string[]{"A\'","C\'\'#"},new string[]{"B\'","D\'\'"},new string[]{"E\'","G\'"},new string[]{"F\'#","A\'"},new string[]{"G\'","B\'"},new string[]{"F\'#","A\'"},new string[]{"G\'","B\'"},
										new string[]{"A\'","C\'\'#"},new string[]{"D\'","F\'#"},
										new string[]{"E\'","G\'"},new string[]{"F\'#","A\'"},new string[]{"E\'","G\'"},new string[]{"F\'#","A\'"},new string[]{"G\'","B\'"},new string[]{"C\'#","E\'"},new string[]{"D\'","F\'#"},new string[]{"E\'","G\'"},new string[]{"D\'","F\'#"},new string[]{"E\'","G\'"},new string[]{"F\'#","A\'"},new string[]{"B","D\'"},new string[]{"C\'#","E\'"},
										new string[]{"D\'","F\'#"},new string[]{"E\'\'"},new string[]{"D\'\'#"},new string[]{"D\'\'"},new string[]{"C\'\'#"},new string[]{"C\'\'"},new string[]{"B\'"},new string[]{"A\'#"},new string[]{"A\'"},new string[]{"G\'#"},new string[]{"G\'"},new string[]{"F\'#"},
										new string[]{"F\'"},new string[]{"E\'"},new string[]{"A"},new string[]{"A"},new string[]{"A"},new string[]{"B"},new string[]{"C\'#"}});
		this.musics.Add(new string[][] {new string[]{"C"},new string[]{"E"},new string[]{"G"},new string[]{"G"},new string[]{"E\'","G\'"},new string[]{"E\'","G\'"},new string[]{"C\'","E\'"},new string[]{"C\'","E\'"},new string[]{"C"},new string[]{"C"},new string[]{"E"},new string[]{"G"},new string[]{"G"},new string[]{"F\'","G\'"},new string[]{"F\'","G\'"},new string[]{"D\'","F\'"},new string[]{"D\'","F\'"},new string[]{"B."},new string[]{"B."},new string[]{"D"},new string[]{"A"},new string[]{"A"},new string[]{"F\'","A\'"},new string[]{"F\'","A\'"},new string[]{"D\'","F\'"},new string[]{"D\'","F\'"},new string[]{"B."},new string[]{"B."},new string[]{"D"},new string[]{"A"},new string[]{"A"},new string[]{"F\'","A\'"},new string[]{"E\'","A\'"},new string[]{"C\'","E\'"},new string[]{"C\'","E\'"},new string[]{"C"},new string[]{"C"},new string[]{"E"},new string[]{"G"},new string[]{"C\'"},new string[]{"G","C\'"},new string[]{"G","C\'"},new string[]{"E","G"},new string[]{"E","G"},new string[]{"C"},new string[]{"C"},new string[]{"E"},new string[]{"G"},new string[]{"C\'"},new string[]{"A","C\'"},new string[]{"A","C\'"},new string[]{"F","A"},new string[]{"F","A"},new string[]{"D"},new string[]{"D"},new string[]{"F"},new string[]{"A"},new string[]{"A"},new string[]{"F#"},new string[]{"G"},new string[]{"E\'"},new string[]{"C\'"},new string[]{"E"},new string[]{"D"},new string[]{"A"},new string[]{"G"},new string[]{"C"},new string[]{"C"},new string[]{"C"},});
		this.musics.Add(new string[][] {new string[]{"G\'"},new string[]{"G\'"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"A\'#"},new string[]{"A\'#"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"G\'"},new string[]{"G\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"A#"},new string[]{"A#"},new string[]{"G"},new string[]{"G"},new string[]{"F\'"},new string[]{"F\'"},new string[]{"D\'#"},new string[]{"D\'#"},new string[]{"D\'"},new string[]{"D\'#"},new string[]{"F\'"},
										new string[]{"D\'#"},new string[]{"D\'#"},new string[]{"D\'#"},new string[]{"F\'"},new string[]{"F\'"},
										new string[]{"G\'"},new string[]{"G\'"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"F\'"},new string[]{"F\'"},new string[]{"C\'"},new string[]{"C\'"},
										new string[]{"D\'#"},new string[]{"D\'#"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"C\'"},new string[]{"D\'"},new string[]{"D\'#"},new string[]{"D\'"},new string[]{"D\'\'\'"}});
		this.musics.Add(new string[][] {new string[]{"E"},new string[]{"G"},new string[]{"A"},new string[]{"B"},new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},new string[]{"F#"},new string[]{"D"},new string[]{"E"},new string[]{"F#"},new string[]{"G"},new string[]{"E"},new string[]{"E"},new string[]{"D#"},new string[]{"E"},new string[]{"F#"},new string[]{"D#"},new string[]{"B."},new string[]{"E"},new string[]{"G"},new string[]{"A"},new string[]{"B"},new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},new string[]{"F#"},new string[]{"D"},new string[]{"E"},new string[]{"F#"},new string[]{"G"},new string[]{"F#"},new string[]{"E"},new string[]{"D#"},new string[]{"C#"},new string[]{"D#"},new string[]{"E"},
										new string[]{"E"},new string[]{"E"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},new string[]{"F#"},
										new string[]{"D"},new string[]{"E"},new string[]{"F#"},new string[]{"G"},new string[]{"E"},new string[]{"E"},new string[]{"D#"},new string[]{"E"},new string[]{"F#"},new string[]{"D#"},new string[]{"B."},new string[]{"D\'"},new string[]{"D\'"},new string[]{"C\'#"},new string[]{"B"},new string[]{"A"},new string[]{"F#"},
										new string[]{"D"},new string[]{"E"},new string[]{"F#"},new string[]{"G"},new string[]{"F#"},new string[]{"E"},new string[]{"D#"},new string[]{"C#"},new string[]{"D#"},new string[]{"E"}});
		this.musics.Add(new string[][] {new string[]{"A"},new string[]{"E\'"},new string[]{"E\'"},new string[]{"F\'#"},new string[]{"E\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"F\'#"},
										new string[]{"G\'"},new string[]{"B\'"},new string[]{"D\'"},new string[]{"B\'"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"B\'"},
										new string[]{"C\'#"},new string[]{"C\'#"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"F\'#"},
										new string[]{"F\'#"},new string[]{"E\'"},new string[]{"F\'#"},new string[]{"E\'"},new string[]{"F\'#"},new string[]{"E\'"},new string[]{"F\'#"},
										new string[]{"E\'"},new string[]{"A"},
										new string[]{"E\'"},new string[]{"E\'"},new string[]{"F\'#"},new string[]{"E\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"F\'#"},
										new string[]{"G\'"},new string[]{"B\'"},new string[]{"D\'"},new string[]{"B\'"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"B\'"},
										new string[]{"C\'#"},new string[]{"C\'#"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"D\'"},new string[]{"D\'"},new string[]{"F\'#"},
										new string[]{"F\'#"},new string[]{"E\'"},new string[]{"F\'#"},new string[]{"E\'"},new string[]{"E\'"},
										new string[]{"D\'"},new string[]{"D\'"}});
		// Ends with a pair written high note first, {"B'","G'"}; the order only decides which
		// speaker gets which clip.
		this.musics.Add(new string[][] {new string[]{"G\'"},new string[]{"A\'"},new string[]{"C\'\'"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"D\'\'"},new string[]{"D\'\'"},new string[]{"D\'\'"},
										new string[]{"E\'\'"},new string[]{"B\'"},new string[]{"C\'\'"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"A\'"},new string[]{"C\'\'"},new string[]{"B\'"},new string[]{"A\'"},
										new string[]{"G","G\'"},new string[]{"G\'\'"},new string[]{"F\'\'#"},
										new string[]{"E\'\'"},new string[]{"D\'\'"},new string[]{"C\'\'"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"G\'"},new string[]{"A\'"},new string[]{"C\'\'"},
										new string[]{"B\'"},new string[]{"A\'"},new string[]{"D\'\'"},new string[]{"D\'\'"},new string[]{"D\'\'"},new string[]{"E\'\'"},new string[]{"B\'"},new string[]{"C\'\'"},new string[]{"A\'"},
										new string[]{"A\'"},new string[]{"A\'"},new string[]{"C\'\'"},new string[]{"B\'"},new string[]{"A\'"},new string[]{"G\'"},
										new string[]{"D\'\'"},new string[]{"A\'"},new string[]{"B\'"},new string[]{"B\'","G\'"},new string[]{"G\'\'"}});
		// Opens with a two-note step, so this song needs the second speaker from its very first
		// call.
		this.musics.Add(new string[][] {new string[]{"G","D\'"},new string[]{"G"},new string[]{"A"},new string[]{"B"},new string[]{"C\'"},new string[]{"G","D\'"},
										new string[]{"G"},new string[]{"G"},new string[]{"E\'"},new string[]{"C\'"},new string[]{"D\'"},new string[]{"E\'"},new string[]{"F\'#"},new string[]{"G\'"},new string[]{"G"},new string[]{"G"},new string[]{"C\'"},new string[]{"D\'"},new string[]{"C\'"},new string[]{"B"},new string[]{"A"},
										new string[]{"B"},new string[]{"C\'"},new string[]{"B"},new string[]{"A"},new string[]{"G"},new string[]{"F#"},new string[]{"G"},new string[]{"A"},
										new string[]{"B"},new string[]{"G"},new string[]{"A"}});
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Start() {
	}
	
	/// <summary>
	/// Sounds the current step and advances by one, so the caller sets the tempo. Example: at step
	/// 5 holding {"E'","G'"}, E4 goes to speakers[0], G4 to speakers[1], and the index becomes 6.
	/// </summary>
	public void Play() {
		// The empty catch swallows any failure, such as too few AudioSources or a key missing from
		// tones; the loop stops at that note, but the step still advances below.
		try {
			for(int i=0; i<this.musics[this.currentMusicIndex][this.currentToneIndex].Length; i++)
				speakers[i].PlayOneShot(tones[this.musics[this.currentMusicIndex][this.currentToneIndex][i]]);
		}
		catch {}
		
		// After the last step, the index reaches the song length and reset picks a new song, which
		// may be the same one. With a 10-step song, the call that plays step 9 moves the index to
		// 10 and triggers reset.
		this.currentToneIndex++;
		if(this.currentToneIndex >= this.musics[this.currentMusicIndex].Length)
			this.reset();
	}
	
	/// <summary>
	/// Plays the lose clip on the first speaker; PlayOneShot lets it overlap with notes still
	/// ringing there, and any failure is swallowed.
	/// </summary>
	public void PlayLoseSound() {
		try{
			speakers[0].PlayOneShot(this.loseClip);
		}
		catch{}
	}
	
	/// <summary>
	/// Starts a fresh random song at its first step; Play also calls this at the end of each song.
	/// </summary>
	public void reset() {
		// Random.Range with int bounds excludes the maximum, so with 8 songs the result is 0 to 7
		// and always a valid index.
		this.currentMusicIndex = Random.Range(0, this.musics.Count);
		this.currentToneIndex = 0;
	}
}
