using System;
using System.Collections.Generic;

namespace LorveVio.SharedComponent.Model
{
    /// <summary>
    /// The scenes left through gates, the most recent on top (and first when listed).
    /// </summary>
    public class ExpTravelHistory : Stack<ExpScene>
    {
        /// <summary>
        /// Goes back to an earlier scene: it and every scene above it leave the history, and it is
        /// returned. Null, with the history emptied, when no entry has that ID.
        /// </summary>
        public ExpScene PopTo(Guid id)
        {
            while (Count > 0)
            {
                ExpScene scene = Pop();
                if (scene.ID == id)
                {
                    return scene;
                }
            }
            return null;
        }
    }
}
