VAR lastVisitedKnot = ""

// The example's story: every line kind and instruction verb of the dialogue.
=== intro ===
~ lastVisitedKnot = "intro"
# BG -i forest --loop true
Alice
Good morning! The forest is quiet today. # BGM -i theme -d 500
Bob
Did you hear that? # SFX -i rain -l
>>> BGMOD -i Bounce --bounceTimes 2 --positionTargetY 10 --duration 1
Al
Only the wind, I think.
^I should not tell him about the map.
%The wind picks up among the trees.
CLICK
pass: the next line follows on the next frame
Custom: Stranger
Excuse me, are you two lost?
>>> QUEST -t main -i map -s Active
>>> Q -t main -i key -e true
>>> BG -i cave -p Far --transitionId fade
Alice
Which way do we go?
* [Take the path to the cave] -> cave
* [Stay in the forest] -> forest

=== cave ===
~ lastVisitedKnot = "cave"
>>> BG -i cave --transitionDuration 1
>>> BGMOD -i Scale --positionTargetX 1.2 --positionTargetY 1.2 --positionTargetZ 1 --duration 1
Bob
It is dark in here. # SFX -i rain -m stop
>>> BGMOD -i Scale -m REMOVE
>>> BGM -i theme -m stop
>>> QUEST -t main -i map -s Completed
Alice
Let's go home.
-> END

=== forest ===
~ lastVisitedKnot = "forest"
>>> BGMOD -i Bounce -m REMOVE --duration 0
Alice
Then we stay.
-> END
