/*
 * Checks game rules by driving play and then reading component state: server tier and sprite by
 * distance, a refused wire, wire removal after repeated damage, and the core surviving damage
 * below its health.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the jobs rest on: income tiers, blocked wires, bites and the core's end.</summary>
public class RuleTests : Play
{
    [Fact]
    public void A_server_tier_follows_its_distance_from_the_core()
    {
        Start("press Play", "wait 0.02");
        GameObject prefab = GameManager.instance.data.shopItems[0].prefab;
        // The last distance, 3, falls in the same band as 2.5, so both expect tier 0 and the
        // server_sad sprite.
        float[] distances = { 2.5f, 4, 7.5f, 10, 13, 3 };
        Node[] nodes = distances.Select(d => Object.Instantiate(prefab, new Vector3(0, -d), Quaternion.identity).GetComponent<Node>()).ToArray();
        // One step of play runs before nodeRef and the sprites are read.
        Do("wait 0.02");
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 0 }, nodes.Select(n => n.nodeRef));
        Assert.Equal(new[] { "server_sad", "laptop_sad", "phone_sad", "router_sad 1", "desktop_sad", "server_sad" },
            nodes.Select(n => n.GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void A_wire_through_another_server_is_refused_and_costs_nothing()
    {
        Start("press Play", "wait 10", "key Alpha1", "wait 0.2", "click 900 500", "key Alpha2", "wait 0.2", "click 500 500", "click 900 500", "wait 0.2");
        Node server = Get<Node>("Server(Clone)");
        // Only 10 bits spent and no links on the placed server show that the refused wire was not
        // charged.
        Assert.Equal(10, Spent);
        Assert.Empty(server.connectedNodes);
        Assert.False(server.connectedToCore);
        Assert.True(GameManager.instance.firstSelected);
    }

    [Fact]
    public void A_plain_wire_goes_on_the_sixth_bite_and_a_fibre_one_on_the_eleventh()
    {
        Start("press Play", "wait 0.1");
        Wire plain = Get<Wire>("Wire A"), fibre = Get<Wire>("Wire B");
        fibre.FibreOptic();
        for (int i = 0; i < 5; i++) plain.TakeDamage(20);
        for (int i = 0; i < 10; i++) fibre.TakeDamage(20);
        Do("wait 0.02");
        // Unity's overloaded equality reports destroyed objects as null, so this shows that both
        // wires still exist at zero health.
        Assert.True(plain != null && plain.health == 0 && fibre != null && fibre.health == 0);
        plain.TakeDamage(20);
        fibre.TakeDamage(20);
        Do("wait 0.02");
        // One more hit of 20 on each wire removes it, so the core and Server A lose their link.
        Assert.True(plain == null && fibre == null);
        Assert.Empty(Get<Node>("Core").connectedNodes);
        Assert.False(Get<Node>("Server A").connectedToCore);
    }

    [Fact]
    public void The_core_survives_damage_below_its_health()
    {
        Start("press Play", "wait 0.1");
        Node core = Get<Node>("Core");
        core.health = 11;
        core.TakeDamage(10);
        Do("wait 0.02");
        Assert.Equal(1, core.health);
        // The core ends at 11 minus 10, which is 1, with the time scale unchanged and no game-over
        // panel shown.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("UI/GameOverMenu/GameOver").activeSelf);
    }
}
