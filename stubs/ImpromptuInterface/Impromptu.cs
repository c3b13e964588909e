// Stand-in for the ImpromptuInterface package, which NuGet does not serve here: only the two
// members that MVCUI calls, handing on to the served package Dynamitey.
using System.Collections.Generic;
using Dynamitey;

namespace ImpromptuInterface
{
    public static class Impromptu
    {
        public static IEnumerable<string> GetMemberNames(object target, bool dynamicOnly = false)
        {
            return Dynamic.GetMemberNames(target, dynamicOnly);
        }

        public static dynamic InvokeGet(object target, string name)
        {
            return Dynamic.InvokeGet(target, name);
        }
    }
}
