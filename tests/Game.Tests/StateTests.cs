/*
 * Drives ClientStateMachine and ActionManager and checks the exact order of callbacks in a shared
 * log. The nested state S records every hook under its own name. Its eat flag decides whether it
 * consumes packets, and its StateTime of 1 gives it a one-second timeout.
 */
using System.Collections.Generic;
using Common;
using Xunit;

public class StateTests
{
    class S : ClientState
    {
        readonly List<string> log; readonly bool eat;
        public S(string name, List<string> log, bool eat = false) { Name = name; this.log = log; this.eat = eat; StateTime = 1; }
        /// <summary>
        /// Pushing a name builds a new copy with the same name, log and eat flag, so one name can
        /// appear twice on the stack.
        /// </summary>
        public override State CreateInstance() { return new S(Name, log, eat); }
        protected override void OnEnter() { log.Add(Name + ".enter"); }
        protected override void OnExit() { log.Add(Name + ".exit"); }
        protected override void OnTimeOut() { log.Add(Name + ".timeout"); }
        public override void OnUpdate(float t) { log.Add(Name + ".update"); }
        public override bool OnPacket(IPacket p) { log.Add(Name + ".packet"); return eat; }
        public override void CoverBy(State s) { log.Add(Name + ".cover"); }
        public override void ExposeBy(State s) { log.Add(Name + ".expose"); }
    }

    [Fact]
    public void MachineRunsStates()
    {
        var log = new List<string>();
        var m = new ClientStateMachine();
        m.RegistSatate(new S("A", log));
        m.RegistSatate(new S("B", log, true));
        m.Push("A");
        // An unregistered name leaves the stack and the log unchanged.
        m.Push("none");
        // At 0.6 A updates. At 1.2 its one second has passed, so OnTimeOut runs in place of
        // OnUpdate. At 1.8 it just updates again.
        m.Update(0.6f); m.Update(0.6f); m.Update(0.6f);
        Assert.Equal("A.enter A.update A.timeout A.update", string.Join(" ", log));

        log.Clear();
        m.Push("B");
        m.OnPacket(new PK_HeartBeat());
        m.Push("A");
        m.OnPacket(new PK_HeartBeat());
        // Packets go from the bottom of the stack upward and stop at the first state that returns
        // true. With A, B, A on the stack, B eats the packet and the top A never sees it.
        Assert.Equal("A.cover B.enter A.packet B.packet B.cover A.enter A.packet B.packet", string.Join(" ", log));

        log.Clear();
        m.Pop();
        ((State)m.Peek()).SwitchTo("A");
        // Pop exposes B and exits the top A. SwitchTo then acts like a pop followed by a push: the
        // lower A is exposed, B exits, and that A is covered by the new A.
        Assert.Equal("B.expose A.exit A.expose B.exit A.cover A.enter", string.Join(" ", log));
    }

    [Fact]
    public void StateRunsItsActionsBeforeTimeCheck()
    {
        var log = new List<string>();
        var m = new ClientStateMachine();
        m.RegistSatate(new S("A", log));
        m.Push("A");
        m.Peek().DoImmediateAction(c => log.Add("act"), null, 0);
        m.Update(2);
        // An action with no delay runs within the same Update, before the time check fires the
        // timeout.
        Assert.Equal("A.enter act A.timeout", string.Join(" ", log));
    }

    [Fact]
    public void ActionsRunByTimeAndChannel()
    {
        var m = new ActionManager();
        string imm = "", loop = "", persist = "", ends = "";
        m.DoImmediateAction(1, c => imm += c, "a", 1.5f);
        // Both actions use channel 1. b has no delay but waits behind a's 1.5 seconds, so the
        // result is "ab", not "ba".
        m.DoImmediateAction(1, c => imm += c, "b", 0);
        // Runs three times and is handed the counts 0, 1 and 2.
        m.DoLoopAction(2, (c, n) => { loop += n; return false; }, null, 0, 3, 1);
        // Called with elapsed times 0, 1 and 2.
        m.DoPersistAction(3, (c, t) => { persist += t + ";"; return false; }, null, 0, 2);
        // Has no channel. It stops once it returns true at t = 1, so it is called twice.
        m.DoPersistAction((c, t) => { ends += "x"; return t >= 1; }, null, 0, 0);
        for (int i = 0; i < 5; i++) m.Update(1);
        Assert.Equal("ab", imm);
        Assert.Equal("012", loop);
        Assert.Equal("0;1;2;", persist);
        Assert.Equal("xx", ends);
    }
}
