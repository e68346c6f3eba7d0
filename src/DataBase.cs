/*
 * Holds the per-level tuning tables for two game modes and the tutorial texts, and hands single
 * values out by key. Each mode has an array of 50 Hashtables, one per level in level order, and
 * each table maps the same setting names to boxed int or float values. The lookup methods read the
 * current level from GameControll.instance on every call, turn it into a zero-based array index
 * and return the raw object, so the caller must unbox it to the exact stored type. Tutorial texts
 * sit in a flat Hashtable keyed by short string codes and come back as strings.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// As a MonoBehaviour this must sit on a GameObject before other scripts can reach it. All its data
/// comes from the field initializers below, which run when Unity creates the component, before any
/// Start or Update. Unity's inspector does not serialize Hashtable fields, so editing these values
/// means editing this source. The tables are public and mutable, so any script holding a reference
/// can change an entry, and later lookups on this instance will return the changed value.
/// </summary>
public class DataBase : MonoBehaviour {

    /// <summary>
    /// The body is empty, so nothing has to be prepared here. The lookup methods rely only on the
    /// field initializers, and those have already run by the time another script's Start or Update
    /// calls into this component.
    /// </summary>
    void Start()
    {
    }
    // Update is called once per frame
	void Update () {
	}


    //LevelsData
    public Hashtable[] levelsConquerData = {
        //Level 1
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",2},
            {"ornamentFrecuency",83},
            {"ren",10},
            {"col",30},
            {"rotationSpeed",6f},
            {"upSpeed",3f},
            {"numChars",1},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 2
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",12},
            {"col",30},
            {"rotationSpeed",7f},
            {"upSpeed",4f},
            {"numChars",2},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 3
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",13},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",2},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 4
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",14},
            {"col",30},
            {"rotationSpeed",9f},
            {"upSpeed",4f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 5
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 6
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",17},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 7
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 8
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 9
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 10
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 11
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",13},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",2},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 12
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",14},
            {"col",30},
            {"rotationSpeed",9f},
            {"upSpeed",4f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 13
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 14
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",17},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 15
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 16
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 17
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

        //Level 18
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 19
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 20
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 21
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 22
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",9f},
            {"upSpeed",4f},
            {"numChars",3},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 23
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 24
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 25
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",21},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 26
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",21},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 27
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 28
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 29
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 30
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",9f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 31
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",63},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 32
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",18},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 33
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 34
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

      //Level 35
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 36
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",7f},
            {"numChars",4},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 37
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 38
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",24},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 39
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",9f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 40
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",9f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 41
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",57},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 42
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",57},
            {"ren",18},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 43
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",57},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 44
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",47},
            {"ren",21},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 45
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",47},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 46
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",47},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",7f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 47
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",37},
            {"ren",24},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 48
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",37},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 49
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",37},
            {"ren",26},
            {"col",30},
            {"rotationSpeed",17f},
            {"upSpeed",9f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        },

         //Level 50
         new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",27},
            {"ren",27},
            {"col",30},
            {"rotationSpeed",17f},
            {"upSpeed",9f},
            {"numChars",5},
            {"waves",1},
            {"npcBaseSpeed",.5f}
        }

    };



    //LevelsData
    public Hashtable[] levelsDefendData = {
        //Level 1
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",2},
            {"ornamentFrecuency",83},
            {"ren",10},
            {"col",30},
            {"rotationSpeed",6f},
            {"upSpeed",3f},
            {"numChars",4},
            {"waves",2},
            {"towerHealt",2},
            {"npcBaseSpeed",.08f},
        },

        //Level 2
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",2},
            {"ornamentFrecuency",83},
            {"ren",12},
            {"col",30},
            {"rotationSpeed",7f},
            {"upSpeed",3f},
            {"numChars",6},
            {"waves",2},
            {"towerHealt",3},
            {"npcBaseSpeed",.08f},
        },

        //Level 3
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",13},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",6},
            {"waves",2},
            {"towerHealt",3},
            {"npcBaseSpeed",.09f},
        },

        //Level 4
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",14},
            {"col",30},
            {"rotationSpeed",9f},
            {"upSpeed",4f},
            {"numChars",9},
            {"waves",3},
            {"towerHealt",3},
            {"npcBaseSpeed",.09f},
        },

        //Level 5
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",9},
            {"waves",3},
            {"towerHealt",3},
            {"npcBaseSpeed",.1f},
        },

        //Level 6
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",17},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.11f},
        },

        //Level 7
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.11f},
        },

        //Level 8
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.11f},
        },

        //Level 9
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",15},
            {"waves",3},
            {"towerHealt",5},
            {"npcBaseSpeed",.12f},
        },

        //Level 10
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",8f},
            {"numChars",15},
            {"waves",3},
            {"towerHealt",5},
            {"npcBaseSpeed",.12f},
        },

        //Level 11
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",13},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",6},
            {"waves",2},
            {"towerHealt",3},
            {"npcBaseSpeed",.1f},
        },

        //Level 12
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",14},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",6},
            {"waves",2},
            {"towerHealt",3},
            {"npcBaseSpeed",.1f},
        },

        //Level 13
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",9},
            {"waves",3},
            {"towerHealt",3},
            {"npcBaseSpeed",.11f},
        },

        //Level 14
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",17},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",9},
            {"waves",3},
            {"towerHealt",3},
            {"npcBaseSpeed",.11f},
        },

        //Level 15
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.12f},
        },

        //Level 16
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.12f},
        },

        //Level 17
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.13f},
        },

        //Level 18
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.13f},
        },

        //Level 19
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.14f},
        },

        //Level 20
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",24},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.14f},
        },

        //Level 21
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",8f},
            {"upSpeed",4f},
            {"numChars",9},
            {"waves",3},
            {"towerHealt",3},
            {"npcBaseSpeed",.12f},
        },

        //Level 22
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",73},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",9f},
            {"upSpeed",4f},
            {"numChars",9},
            {"waves",3},
            {"towerHealt",3},
            {"npcBaseSpeed",.12f},
        },

        //Level 23
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.13f},
        },

        //Level 24
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",63},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",5f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.13f},
        },

        //Level 25
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.14f},
        },

        //Level 26
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",12},
            {"waves",3},
            {"towerHealt",4},
            {"npcBaseSpeed",.14f},
        },

        //Level 27
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",21},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.15f},
        },

        //Level 28
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.15f},
        },

        //Level 29
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.16f},
        },

        //Level 30
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.16f},
        },

        //Level 31
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",63},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.12f},
        },

        //Level 32
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",63},
            {"ren",18},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",6f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.12f},
        },

        //Level 33
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",6f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.13f},
        },

        //Level 34
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",53},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",6f},
            {"numChars",16},
            {"waves",4},
            {"towerHealt",4},
            {"npcBaseSpeed",.13f},
        },

        //Level 35
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",7f},
            {"numChars",20},
            {"waves",5},
            {"towerHealt",4},
            {"npcBaseSpeed",.14f},
        },
        //Level 36
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",43},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",7f},
            {"numChars",20},
            {"waves",5},
            {"towerHealt",4},
            {"npcBaseSpeed",.14f},
        },

        //Level 37
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.15f},
        },

        //Level 38
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.15f},
        },

        //Level 39
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",24},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",8f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.16f},
        },

        //Level 40
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",33},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",17f},
            {"upSpeed",9f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.16f},
        },

        //Level 41
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",57},
            {"ren",16},
            {"col",30},
            {"rotationSpeed",10f},
            {"upSpeed",5f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.12f},
        },

        //Level 42
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",3},
            {"ornamentFrecuency",57},
            {"ren",18},
            {"col",30},
            {"rotationSpeed",11f},
            {"upSpeed",6f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.12f},
        },

        //Level 43
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",57},
            {"ren",19},
            {"col",30},
            {"rotationSpeed",12f},
            {"upSpeed",7f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.13f},
        },

        //Level 44
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",4},
            {"ornamentFrecuency",47},
            {"ren",20},
            {"col",30},
            {"rotationSpeed",13f},
            {"upSpeed",7f},
            {"numChars",20},
            {"waves",4},
            {"towerHealt",5},
            {"npcBaseSpeed",.13f},
        },

        //Level 45
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",47},
            {"ren",22},
            {"col",30},
            {"rotationSpeed",14f},
            {"upSpeed",8f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.14f},
        },

        //Level 46
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",47},
            {"ren",23},
            {"col",30},
            {"rotationSpeed",15f},
            {"upSpeed",8f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.14f},
        },

        //Level 47
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",37},
            {"ren",24},
            {"col",30},
            {"rotationSpeed",16f},
            {"upSpeed",9f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.15f},
        },

        //Level 48
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",37},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",17f},
            {"upSpeed",9f},
            {"numChars",25},
            {"waves",5},
            {"towerHealt",5},
            {"npcBaseSpeed",.15f},
        },

        //Level 49
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",37},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",18f},
            {"upSpeed",9f},
            {"numChars",30},
            {"waves",6},
            {"towerHealt",5},
            {"npcBaseSpeed",.16f},
        },

        //Level 50
        new Hashtable()
        {
            {"minimunNumBlockSelection",3},
            {"avalibleMaterials",5},
            {"ornamentFrecuency",27},
            {"ren",25},
            {"col",30},
            {"rotationSpeed",19f},
            {"upSpeed",9f},
            {"numChars",30},
            {"waves",6},
            {"towerHealt",5},
            {"npcBaseSpeed",.17f},
        }

    };

    //Tutorials
    public Hashtable tutorialsData = new Hashtable()
    {
       //c = conquerTower, d = defendTower
       //1 = Tips iniciales

        {"tc1a","Combina al menos tres bloques del mismo color para formar una escalera que pueda ser usada por tus tropas para subir la torre."},
        {"td1a","Combina al menos tres bloques del mismo color para tirar una barrera sobre las tropas invasoras e impedir que lleguen a la cima."},
        {"tc2a","Arrastra los extremos de la pantalla a la izquierda o a la derecha para navegar alrededor de la torre. Esto consumirá lentamente tu estamina hasta agotarse, pero descuida pues ésta se regenerará automáticamente con un poco de espera"},
        {"tc3a","Mientras mayor sea la cantidad de bloques que logres combinar, mayor será la recompensa. Al hacer escaleras más altas obtendrás mayor cantidad de monedas."},

      //4 = Poderes
        {"tc4a","El poder “Congelar” te permitirá detener el giro de la torre por unos segundos. Esto te permitirá hacer mejores combinaciones de bloques con tranquilidad."},
        {"tc5a","El poder “Invertir” te permitirá invertir el giro natural de la torre sin necesidad de gastar tu estamina."},
        {"td5a","Cada vez que un invasor llegue a la cima de la torre tu barra de resistencia disminuirá. Evita que la barra de resistencia quede vacía o fracasaras en la defensa de la torre."},
        {"tc6a","El poder “Empujar” te permite volver a meter bloques a la pared de la torre. Cuando lo uses podrás seleccionar tres bloques o más del mismo color para regresarlos a su estado original."},
        {"tc7a","El poder “Ralentizar” te permitirá reducir la velocidad del giro de la torre por unos segundos, permitiéndote hacer mejores combinaciones de bloques con tranquilidad."},
        {"tc8a","El poder “Remplazar” te permitirá eliminar todos los bloques de un color. Una vez que selecciones el bloque de un color especifico, todos los bloques de la torre con ese mismo color cambiaran a otro color ya existente en la torre."},
        {"tc9a","El poder “Encadenar” te permitirá hacer combinaciones de bloques con colores diferentes con hasta cuatro cambios de color."},
        
      //1 = Personaje, a = parrafo 
        {"tc11a","Las Arqueras son muy ágiles y pueden saltar huecos de un bloque de ancho, siempre y cuando estén al mismo nivel de altura."},
        
        {"td10a","Si no puedes tirar una barrera sobre un invasor, otra opción es destruir lo que hay debajo de éste para provocar que retroceda cuando los bloques de la pared bajen."},
        
        {"tc21a","Los Duendes pueden saltar hasta dos bloques de manera vertical y uno de manera horizontal."},
        
        {"tc31a","Los Faunos son más veloces que el resto de los personajes, son muy útiles cuando te queda poco tiempo."},
        {"td35a","Al defender la torre, intenta detener primero a los Faunos ya que son más veloces que el resto de invasores."},

        {"tc41a","Las Arañas pueden saltar hasta dos bloques en horizontal, además usan su telaraña para construir puentes para otros personajes."},
        {"td45a","Al defender tu torre ten cuidado con las Arañas pues ademas de ser rápidas escalando, necesitas darles al menos dos golpes antes de vencerlas."},
        
    };


    /// <summary>
    /// Returns one setting of the current level from levelsConquerData, as a boxed object. The
    /// caller must unbox it to exactly the type written in the table. "ren", "numChars" and "waves"
    /// are stored as int and "rotationSpeed", "upSpeed" and "npcBaseSpeed" as float, so
    /// (float)getDataForLevelConquer("ren") throws InvalidCastException, while (int) followed by a
    /// conversion works. A key not in the table, such as "towerHealt", which only the defend tables
    /// hold, makes the Hashtable indexer return null. Unboxing that null to int or float then
    /// throws NullReferenceException.
    /// </summary>
    public object getDataForLevelConquer(string dataKey)
    {
        // The level is read fresh on each call, not cached, so a level change takes effect on the
        // very next lookup. If GameControll.instance is null at that moment, reading .level throws
        // NullReferenceException.
        int level = GameControll.instance.level;
        // Levels count from 1 and the array from 0, hence the minus one. For example, level 7 with
        // key "ren" reads levelsConquerData[6]["ren"], which is the boxed int 19. Only levels 1
        // through 50 map onto the 50 entries. Level 0 or 51 throws IndexOutOfRangeException, and a
        // null dataKey makes the Hashtable indexer throw ArgumentNullException.
        return this.levelsConquerData[level - 1][dataKey];

    }


    /// <summary>
    /// This is the defend-mode counterpart of getDataForLevelConquer and follows the same unboxing
    /// rules. Each defend table carries the same ten keys plus "towerHealt", stored as int. Here
    /// "npcBaseSpeed" is a float that rises over the levels, for example 0.08 at level 1 and 0.17
    /// at level 50, while in the conquer tables it is 0.5 at every level. A key that is missing
    /// returns null.
    /// </summary>
    public object getDataForLevelDefend(string dataKey)
    {
        // The level is read from the same shared GameControll.instance.level as the conquer
        // lookup. Both tables are therefore indexed by one level counter, and the counter has to
        // point at a defend level when this method is called.
        int level = GameControll.instance.level;
        // The same one-based to zero-based step as the conquer lookup, with the same 1 to 50
        // range. For example, level 7 with key "numChars" reads levelsDefendData[6]["numChars"]
        // and gives the boxed int 12. The same level with "towerHealt" gives the boxed int 4. An
        // index outside 0 to 49 throws IndexOutOfRangeException.
        return this.levelsDefendData[level - 1][dataKey];

    }

    /// <summary>
    /// Looks up a tutorial text by its code. The codes present are sparse, not contiguous: "tc"
    /// runs 1a to 9a and then 11a, 21a, 31a and 41a, while "td" has only 1a, 5a, 10a, 35a and 45a.
    /// A code built by counting, such as "td2a", therefore finds nothing. The lookup does not
    /// depend on the current level, and the texts themselves are written in Spanish.
    /// </summary>
    public string getTextForTutorial(string dataKey)
    {

        // When the key is absent, the Hashtable indexer returns null, and the string cast lets
        // that null through without throwing. Callers that show the text must handle a null
        // result. A null dataKey makes the indexer throw ArgumentNullException.
        return (string)tutorialsData[dataKey];

    }
}
