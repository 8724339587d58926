/*
 * The root data object that creates the publisher, level, catalog, player and current-level
 * containers at once.
 */
using UnityEngine;

[System.Serializable]
public class Game
{
    /* Variables */
    public PublisherData publisherData;
    public LevelsData levelsData;
    public Catalog catalog;
    public Player player;
    public Level level;
    
    /* Constructor */
    public Game() 
    {
        publisherData = new PublisherData();
        levelsData = new LevelsData();
        catalog = new Catalog();
        player = new Player();
        level = new Level();
	}
}
