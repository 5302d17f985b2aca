/*
 * Fills an eleven-row table from Game_Manager's static leaderboard data. Rows 0 to 9 show the top
 * ten names and scores, and row 10 shows the local player's rank and score. Two tab buttons switch
 * between the computer and multiplayer tables and swap their override sprites to mark the shown
 * tab. Start opens the multiplayer tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class leaderboard : MonoBehaviour
{
    public Button vs_comp;
    public Button vs_multi;

    public List<Sprite> vs_comp_sprites;
    public List<Sprite> vs_multi_sprites;

    public List<Text> ranks;
    public List<Text> names;
    public List<Text> scores;

    // Start is called before the first frame update
    void Start()
    {
        vs_comp.image.overrideSprite = vs_comp_sprites[1];
        vs_multi.image.overrideSprite = vs_multi_sprites[0];

        show_vs_multi();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void show_vs_comp()
    {
        // Requires at least ten entries in each Game_Manager list and at least eleven Text
        // elements in ranks, names and scores. With fewer, indexing throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < 10; i++)
        {
            ranks[i].text = (i + 1).ToString();
            names[i].text = Game_Manager.list_comp_name[i];
            scores[i].text = Game_Manager.list_comp_score[i];

        }

        // Sprite index 0 is used for the tab being shown and 1 for the other tab, the same as in
        // show_vs_multi.
        vs_comp.image.overrideSprite = vs_comp_sprites[0];
        vs_multi.image.overrideSprite = vs_multi_sprites[1];


        ranks[10].text = Game_Manager.my_rank_vscomputer;
        names[10].text = "You";
        scores[10].text = Game_Manager.my_score_vscomputer;
    }
    public void show_vs_multi()
    {
        for (int i = 0; i < 10; i++)
        {
            ranks[i].text = (i + 1).ToString();
            names[i].text = Game_Manager.list_multi_name[i];
            scores[i].text = Game_Manager.list_multi_score[i];

        }

        ranks[10].text = Game_Manager.my_rank_vsmulti;
        names[10].text = "You";
        scores[10].text = Game_Manager.my_score_vsmulti;

        vs_comp.image.overrideSprite = vs_comp_sprites[1];
        vs_multi.image.overrideSprite = vs_multi_sprites[0];
    }
}
