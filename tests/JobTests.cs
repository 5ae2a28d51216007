using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, played through the host's scenes and commands.</summary>
public class JobTests : Play
{
    [Fact]
    public void Menu_plays_music_switches_panels_and_starts_or_quits()
    {
        Start("wait 0.02", "press Info");
        Assert.Equal(1, Heard("music: theme"));
        Assert.True(Find("InfoPanel").activeSelf && Find("Back").activeSelf && !Find("MainPanel").activeSelf);
        Do("press Back", "press Credits");
        Assert.True(Find("CreditsPanel").activeSelf && !Find("InfoPanel").activeSelf && !Find("MainPanel").activeSelf);
        Do("press Back");
        Assert.True(Find("MainPanel").activeSelf && !Find("Back").activeSelf && !Find("CreditsPanel").activeSelf);
        Assert.Equal(4, Heard("sound: click"));
        Do("press Play");
        Assert.Equal(1, Player.scene);
        Start("press Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Choosing_an_item_lights_its_button_and_holds_it_until_right_click()
    {
        Start("press Play", "key Alpha2");
        Assert.Equal(new[] { "server_button_off", "wire_button_on", "surge_button_off", "fibre_button_off", "firewall_button_off" }, Store.instance.buttons.Select(b => b.sprite.name));
        Assert.Equal(-1, GameManager.instance.heldNum);
        Do("wait 0.1");
        Assert.Equal(1, GameManager.instance.heldNum);
        Assert.Contains("UI/MouseIcon image wire_icon", Host.Show());
        int clicks = Heard("sound: click");
        Do("key Alpha2", "press Wire");
        Assert.Equal(clicks, Heard("sound: click"));
        Do("press Server", "wait 0.1");
        Assert.Equal("server", Get<Image>("UI/MouseIcon").sprite.name);
        Do("key Alpha2", "wait 0.2", "click 500 500", "rclick");
        Assert.Equal(0, Count("Wire(Clone)"));
        Assert.False(Find("UI/MouseIcon").activeSelf);
        Assert.All(Store.instance.buttons, b => Assert.EndsWith("_off", b.sprite.name));
        Assert.Equal(-1, GameManager.instance.heldNum);
    }

    [Fact]
    public void A_server_is_placed_on_empty_ground_for_its_price()
    {
        Start("press Play", "wait 10", "key Alpha1", "wait 0.2", "click 500 100", "wait 0.2");
        GameObject server = Find("Server(Clone)");
        Assert.Equal(new Vector2(0, -4), (Vector2)server.transform.position);
        Assert.Equal(10, Spent);
        Assert.Equal(1, server.GetComponent<Node>().nodeRef);
        Assert.Equal("laptop_sad", server.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("Server(Clone)/Disconnected").activeSelf);
        Do("click 500 100");
        Store.instance.wallet = 9;
        Do("click 500 800");
        Assert.Equal(1, Count("Server(Clone)"));
        Assert.Equal(9, Store.instance.wallet);
    }

    [Fact]
    public void A_wire_follows_the_mouse_then_links_and_connects_the_far_server()
    {
        Start("press Play", "wait 10", "key Alpha1", "wait 0.2", "click 500 100", "key Alpha2", "wait 0.2", "click 500 500", "move 500 300", "move 500 300");
        Assert.Equal(new Vector2(0, -2), (Vector2)Get<LineRenderer>("Wire(Clone)").GetPosition(1));
        Do("click 500 100", "wait 0.2");
        Node server = Get<Node>("Server(Clone)"), core = Get<Node>("Core");
        Assert.Equal(15, Spent);
        Assert.Contains(core, server.connectedNodes);
        Assert.Contains(server, core.connectedNodes);
        Assert.Equal(new[] { core.gameObject, server.gameObject }, Get<Wire>("Wire(Clone)").connectedNodes);
        Assert.True(server.connectedToCore);
        Assert.False(Find("Server(Clone)/Disconnected").activeSelf);
        Assert.Equal("laptop-2", server.GetComponent<SpriteRenderer>().sprite.name);
        int total = PlayerPrefs.GetInt("TotalBits");
        Do("wait 1");
        Assert.Equal(total + 4, PlayerPrefs.GetInt("TotalBits"));
    }

    [Fact]
    public void Connected_servers_pay_every_second()
    {
        Start("press Play", "wait 10");
        Assert.Equal(20, Store.instance.wallet);
        Assert.Equal(20, PlayerPrefs.GetInt("TotalBits"));
        Assert.Contains("UI/Wallet text \"20\"", Host.Show());
    }

    [Fact]
    public void A_power_surge_sparks_and_kills_the_bugs_biting_the_wire()
    {
        Start("press Play", "wait 8", "key Alpha3", "wait 0.2", "move 600 500", "click 600 500");
        Assert.Equal(15, Spent);
        Assert.Equal(new Vector2(1, 0), (Vector2)Find("Electricity(Clone)").transform.position);
        Bug(1, -0.2f).GetComponent<EnemyBugLogic>().HitWire(Find("Wire A/Collider"), Find("Wire A"));
        Do("wait 0.1");
        Assert.Equal(0, Count("Bug(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("DeadBugs"));
        Do("wait 0.12");
        Assert.Equal(0, Count("Electricity(Clone)"));
        Do("wait 0.3");
        Assert.False(Get<Wire>("Wire A").powerSurgeOn);
    }

    [Fact]
    public void Fibre_optic_thickens_and_strengthens_a_wire()
    {
        Start("press Play", "wait 10", "key Alpha4", "wait 0.2", "move 600 500", "click 600 500");
        Wire wire = Get<Wire>("Wire A");
        LineRenderer line = wire.GetComponent<LineRenderer>();
        Assert.Equal(20, Spent);
        Assert.Equal("fibre", line.material.name);
        Assert.Equal(0.2f, line.startWidth);
        Assert.Equal(200, wire.health);
        Assert.Equal(0.3f, wire.highlight.endWidth);
    }

    [Fact]
    public void A_firewall_lights_up_faces_the_core_burns_bugs_and_goes()
    {
        Start("press Play", "wait 13", "key Alpha5", "wait 0.2", "click 800 800");
        GameObject wall = Find("Firewall(Clone)");
        Assert.Equal(25, Spent);
        Assert.Equal(new Vector2(3, 3), (Vector2)wall.transform.position);
        Assert.False(wall.GetComponent<BoxCollider2D>().enabled);
        Do("wait 0.12");
        Assert.True(wall.GetComponent<BoxCollider2D>().enabled);
        Assert.All(wall.GetComponent<Firewall>().fires, f => Assert.True(f.GetComponent<SpriteRenderer>().enabled));
        Assert.NotEqual(0f, wall.transform.eulerAngles.z);
        Bug(3, 3);
        Do("wait 0.04");
        Assert.Equal(0, Count("Bug(Clone)"));
        Assert.Equal(1, Count("BugDeath(Clone)"));
        Do("wait 5");
        Assert.Equal(0, Count("Firewall(Clone)"));
        Assert.Equal(3, Count("Poof(Clone)"));
    }

    [Fact]
    public void Drawing_a_firewall_follows_the_held_mouse_for_a_second()
    {
        Start("press Play", "wait 0.02", "press DrawFirewall", "down 700 700");
        GameObject wall = Find("Firewall(Clone)");
        Assert.True(wall.GetComponent<ParticleSystem>().isPlaying);
        Do("move 800 600");
        Assert.Equal(new Vector2(3, 1), (Vector2)wall.transform.position);
        Do("up");
        Assert.False(wall.GetComponent<ParticleSystem>().isPlaying);
        Do("wait 0.5", "click 600 600", "wait 0.5", "down 300 300", "up");
        Assert.Equal(2, Count("Firewall(Clone)"));
        // The second click's stop must not close a window opened after the first one closed.
        Do("press DrawFirewall", "down 300 300", "wait 0.5", "move 200 200");
        Assert.Equal(new Vector2(-3, -3), (Vector2)Player.Objects.Last(o => o.name == "Firewall(Clone)").transform.position);
        Do("up", "wait 6", "press DrawFirewall", "wait 0.1");
        Assert.Equal(0, Count("Firewall(Clone)"));
        Assert.DoesNotContain("exception", output.ToString());
    }

    [Fact]
    public void The_tutorial_steps_through_its_instructions_then_sends_the_bugs()
    {
        Start("press Play", "wait 0.02");
        string[] instructions = Get<TutorialManager>("UI/Tutorial").Instructions;
        Assert.Equal(instructions[0], Get<Text>("UI/Tutorial/Bubble/Instruction").text);
        Do("press Next");
        Assert.Equal(instructions[1], Get<Text>("UI/Tutorial/Bubble/Instruction").text);
        Do(Enumerable.Repeat("press Next", 16).ToArray());
        Assert.Equal(instructions[17], Get<Text>("UI/Tutorial/Bubble/Instruction").text);
        Do("press Next", "wait 3.9");
        Assert.Null(Find("UI/Tutorial"));
        Assert.Equal(0, Count("Bug(Clone)"));
        Do("wait 0.1");
        Assert.Equal(2, Count("Bug(Clone)"));
    }

    [Fact]
    public void Waves_bring_two_bugs_from_the_spawn_boxes_ever_sooner()
    {
        Start("press Play", "press Skip", "wait 4.02");
        var spawner = Get<EnemySpawningLogic>("EnemySpawner");
        Collider[] boxes = { spawner.SpawningBoxLeft, spawner.SpawningBoxRight, spawner.SpawningBoxUp, spawner.SpawningBoxDown };
        GameObject[] bugs = Player.Objects.Where(o => o.name == "Bug(Clone)").ToArray();
        Assert.Equal(2, bugs.Length);
        Assert.All(bugs, b => Assert.Contains(boxes, box =>
            Math.Abs(b.transform.position.x - box.bounds.center.x) <= box.bounds.size.x / 2 + 0.05f &&
            Math.Abs(b.transform.position.y - box.bounds.center.y) <= box.bounds.size.y / 2 + 0.05f));
        Assert.Equal(6.98f, spawner.Spawnrate, 3);
        Do("wait 6.98");
        Assert.Equal(4, Count("Bug(Clone)"));
        spawner.Spawnrate = 1.01f;
        Do("wait 6.96");
        Assert.Equal(6, Count("Bug(Clone)"));
        Assert.Equal(0.99f, spawner.Spawnrate, 3);
        Do("wait 1");
        Assert.Equal(8, Count("Bug(Clone)"));
        Assert.Equal(0.99f, spawner.Spawnrate, 3);
    }

    [Fact]
    public void Bugs_bite_the_wires_they_find_then_the_core()
    {
        Start("press Play", "wait 10", "key Alpha1", "wait 0.2", "click 500 100", "key Alpha2", "wait 0.2", "click 500 500", "click 500 100", "wait 0.2");
        GameObject bug = Bug(2, -6);
        Wire wire = Get<Wire>("Wire(Clone)");
        Do("wait 0.1");
        Vector3 toCore = (Find("Core").transform.position - bug.transform.position) / Vector3.Distance(Find("Core").transform.position, bug.transform.position);
        Assert.True(Vector3.Distance(bug.transform.TransformDirection(Vector3.up), toCore) < 0.01f);
        WaitUntil(() => wire.health < 100, 40);
        Assert.True(Find("Bug(Clone)/IconHolder/BiteIcon").activeInHierarchy);
        Assert.Equal(80, wire.health);
        WaitUntil(() => wire == null, 6);
        Assert.False(Get<Node>("Server(Clone)").connectedToCore);
        Do("wait 0.2");
        Assert.True(Find("Server(Clone)/Disconnected").activeSelf);
        Assert.Equal("laptop_sad", Get<SpriteRenderer>("Server(Clone)").sprite.name);
        WaitUntil(() => bug == null, 30);
        Assert.Equal(90, Get<Node>("Core").health);
        Assert.Equal(1, Count("BugDeath(Clone)"));
    }

    [Fact]
    public void The_core_shows_its_health_on_hover_and_in_its_sprite()
    {
        Start("press Play", "move 500 500", "wait 0.9");
        Assert.False(Find("Core/CoreHealth").activeSelf);
        Do("wait 0.1");
        Assert.Contains("Core/CoreHealth image health_bar fill 1.00", Host.Show());
        Do("move 900 900");
        Assert.False(Find("Core/CoreHealth").activeSelf);
        var core = Get<Node>("Core");
        core.health = 35;
        Do("wait 0.02");
        Assert.Equal("core_30", Get<SpriteRenderer>("Core").sprite.name);
        Assert.False(Get<SpriteAnimator>("Core/CoreDamage").enabled);
        core.health = 15;
        Do("wait 0.02");
        Assert.Equal("core_10", Get<SpriteRenderer>("Core").sprite.name);
        Assert.True(Get<SpriteAnimator>("Core/CoreDamage").enabled);
    }

    [Fact]
    public void Game_over_stops_time_shows_the_run_and_offers_retry_or_menu()
    {
        Start("press Play", "wait 3");
        Get<Node>("Core").health = 10;
        GameObject bug = Bug(0, -1.3f);
        WaitUntil(() => bug == null, 3);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, Get<Node>("Core").health);
        Assert.Equal(PlayerPrefs.GetInt("TotalBits") + " Bytes", Get<Text>("UI/GameOverMenu/GameOver/DataCollected").text);
        Assert.Equal("0", Get<Text>("UI/GameOverMenu/GameOver/BugsSquashed").text);
        Do("press Retry", "wait 0.02");
        Assert.Equal(1, Player.scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("UI/GameOverMenu/GameOver").activeSelf);
        Get<Node>("Core").TakeDamage(100);
        Do("press Menu");
        Assert.Equal(0, Player.scene);
    }

    [Fact]
    public void Escape_pauses_time_and_income_until_resumed_or_exited()
    {
        Start("press Play", "wait 2", "key Escape");
        Assert.True(Find("UI/PauseMenu").activeSelf);
        Assert.Equal(1, Heard("sound: click"));
        Assert.Equal(0f, Time.timeScale);
        int wallet = Store.instance.wallet;
        Do("wait 3");
        Assert.Equal(wallet, Store.instance.wallet);
        Do("press Resume", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("UI/PauseMenu").activeSelf);
        Assert.True(Store.instance.wallet > wallet);
        Do("key Escape", "press Exit");
        Assert.Equal(0, Player.scene);
    }

    [Fact]
    public void The_wheel_and_W_S_zoom_between_5_and_10()
    {
        Start("press Play", "scroll 1");
        Camera cam = Camera.main;
        Assert.Equal(5f, cam.orthographicSize);
        Do("scroll -1", "key S");
        Assert.Equal(7f, cam.orthographicSize);
        Do("key S", "key S", "key S", "key S");
        Assert.Equal(10f, cam.orthographicSize);
        Do("key W", "scroll 1");
        Assert.Equal(8f, cam.orthographicSize);
    }

    [Fact]
    public void Servers_and_wires_under_the_mouse_are_highlighted()
    {
        Start("press Play", "move 700 500");
        Assert.True(Find("Server A/NodeBack").activeSelf);
        Assert.Equal("node_highlight_0", Get<SpriteRenderer>("Server A/NodeBack").sprite.name);
        Do("move 600 500", "move 500 800");
        Assert.False(Find("Server A/NodeBack").activeSelf);
        Assert.False(Find("Wire A/WireBack").activeSelf);
        Do("key Alpha3", "wait 0.2", "move 600 500", "move 600 500");
        Assert.True(Find("Wire A/WireBack").activeSelf);
        Do("move 500 800");
        Assert.False(Find("Wire A/WireBack").activeSelf);
    }

    [Fact]
    public void Shop_buttons_show_prices_and_tooltips_after_a_moment()
    {
        Start("press Play", "wait 0.02");
        Assert.Equal(new[] { "10", "5", "15", "20", "25" }, new[] { "Server", "Wire", "PowerSurge", "FibreOptic", "Firewall" }.Select(b => Get<Text>("UI/" + b + "/Price").text));
        Do("hover Wire", "wait 0.26");
        Assert.False(Find("UI/TooltipLogic/TooltipBox").activeSelf);
        Do("wait 0.02");
        Assert.True(Find("UI/TooltipLogic/TooltipBox").activeSelf);
        Assert.Equal(GameManager.instance.data.shopItems[1].desc, Get<Text>("UI/TooltipLogic/TooltipBox").text);
        Do("leave Wire", "hover Firewall", "leave Firewall", "wait 0.5");
        Assert.False(Find("UI/TooltipLogic/TooltipBox").activeSelf);
    }

    [Fact]
    public void Servers_look_sad_while_cut_off_and_happy_when_connected()
    {
        Start("press Play", "wait 3");
        Assert.Equal("server", Get<SpriteRenderer>("Server A").sprite.name);
        Get<Wire>("Wire A").RemoveWire();
        Do("wait 0.2");
        Assert.Equal("server_sad", Get<SpriteRenderer>("Server A").sprite.name);
        Do("key Alpha2", "wait 0.2", "click 500 500", "click 700 500", "wait 0.02");
        Assert.Equal("server", Get<SpriteRenderer>("Server A").sprite.name);
    }

    [Fact]
    public void Music_plays_per_scene_sounds_vary_in_pitch_and_saved_volumes_reach_the_mixer()
    {
        Start();
        PlayerPrefs.SetFloat("MusicVolume", -20);
        PlayerPrefs.SetFloat("SFXVolume", -5);
        Do("wait 0.02");
        AudioManager audio = AudioManager.instance;
        Assert.True(audio.audioMixer.GetFloat("Music", out float music) && music == -20);
        Assert.True(audio.audioMixer.GetFloat("SFX", out float effects) && effects == -5);
        Do("press Play", "wait 8", "key Alpha3");
        Assert.Equal(2, Heard("music: theme"));
        Assert.Equal("theme", audio.musicSource.clip.name);
        Assert.InRange(audio.soundSource.pitch, 0.9f, 1.1f);
        Do("wait 0.2", "click 600 500");
        Assert.Equal(1, Heard("sound: surge"));
        Assert.Equal(1f, audio.soundSource.pitch);
    }

    [Fact]
    public void Small_motions_sway_pulse_follow_and_animate()
    {
        Start("wait 1");
        Transform logo = Find("Logo").transform;
        Assert.InRange(logo.localScale.x, 0.9f, 1f);
        Assert.InRange((logo.eulerAngles.z + 180) % 360 - 180, -15f, 15f);
        Assert.NotEqual(0f, logo.eulerAngles.z);
        Do("press Play", "move 1000 500", "wait 0.1");
        Assert.Equal(new Vector2(0.08f, 0), (Vector2)Find("Core/Pupil").transform.position);
        Assert.InRange((Find("UI/Tutorial/Bubble").transform.eulerAngles.z + 180) % 360 - 180, -3f, 3f);
        Assert.Equal("Wires", Get<LineRenderer>("Wire A").sortingLayerName);
        Do("press DrawFirewall", "down 700 700", "up", "wait 0.2");
        GameObject wall = Find("Firewall(Clone)");
        Assert.All(wall.GetComponent<Firewall>().fires, f =>
        {
            Assert.Equal(0f, f.transform.eulerAngles.z, 3);
            Assert.Matches("^fire-[123]$", f.GetComponent<SpriteRenderer>().sprite.name);
        });
        GameObject bug = Bug(-3, 3);
        string[] frames = Enumerable.Range(0, 4).Select(_ => { Do("wait 0.1"); return Get<SpriteRenderer>("Bug(Clone)/Moving").sprite.name; }).ToArray();
        Assert.Equal(3, frames.Distinct().Count());
        bug.transform.position = wall.transform.position;
        Do("wait 0.04");
        Assert.Equal(1, Count("BugDeath(Clone)"));
        Do("wait 0.12");
        Assert.Equal(0, Count("BugDeath(Clone)"));
    }
}
