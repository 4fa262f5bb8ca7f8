/*
 * Test node methods for exercising the service. One instance method reports how many NodeInterface
 * objects were constructed, how many are still unfinalized, and how often it has been called. The
 * static methods throw a SkeletonException, put the thread to sleep, or return generated lorem
 * ipsum text or records. The three counters are static and shared by all instances, and every
 * change to them goes through Interlocked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Skeleton.Contracts;
using Skeleton.Interfaces;

namespace Skeleton.Interfaces
{
    public class NodeInterface
    {
        private static int instanceCounter = 0;
        /// <summary>
        /// The constructor increments this and only the finalizer decrements it. It therefore
        /// counts objects the garbage collector has not yet finalized, not objects still in use.
        /// </summary>
        private static int activeInstanceCounter = 0;
        private static int methodCallCounter = 0;

        public NodeInterface()
        {
            Interlocked.Increment(ref instanceCounter);
            Interlocked.Increment(ref activeInstanceCounter);
        }

        ~NodeInterface()
        {
            Interlocked.Decrement(ref activeInstanceCounter);
        }

        [NodeMethod("Module.Test.InstancedMethod", Description = "Při volání této metody se vytvoří instance její třídy. V návratovém textu je vypsán stav počítadel instance.")]
        public string Module_Test_InstancedMethod()
        {
            Interlocked.Increment(ref methodCallCounter);
            return String.Format("Vytvořena instance číslo {0}.\nCelkem aktivních instancí {1}.\nCelkem volání metody {2}.",
                instanceCounter,
                activeInstanceCounter,
                methodCallCounter);
        }

        [NodeMethod("Module.Test.Exception", Description = "Vyvolá vyjímku na serveru.")]
        [DebuggerStepThrough]
        public static string Module_Test_Exception()
        {
            // This always throws SkeletonException with Error severity, so it never returns a
            // value.
            throw new SkeletonException("Způsobil jsi vyjímku na serveru!", EventSeverity.Error);
        }

        [NodeMethod("Module.Test.Sleep", Description = "Uspání vlákna serveru na n ms.")]
        public static string Module_Test_Sleep(int milisecondsTimeout)
        {
            // Any value below 1, such as 0 or -5, is replaced by 1000. By default the call
            // therefore blocks the server thread for one second.
            if (milisecondsTimeout < 1) milisecondsTimeout = 1000;
            Thread.Sleep(milisecondsTimeout);
            return String.Format("Dokončeno {0}ms spánku!", milisecondsTimeout);
        }

        [NodeMethod("Module.Test.LoremIpsum", Description = "Vrátí Lorem Ipsum text.")]
        public static string Module_Test_LoremIpsum(int numberOfWords)
        {
            // Counts below 1 fall back to 100.
            if (numberOfWords < 1) numberOfWords = 100;
            return new Skeleton.Module.Test.LoremIpsum().NextLoremIpsum(numberOfWords);
        }

        [NodeMethod("Module.Test.LoremIpsumData", Description = "Vrátí Lorem Ipsum datový záznam.")]
        public static List<DataTestContract> Module_Test_DataTest_GetMany(int howMany)
        {
            // Counts below 1 fall back to 50 records. One LoremIpsum instance is reused for every
            // field of every record.
            if (howMany < 1) howMany = 50;
            List<DataTestContract> list = new List<DataTestContract>();
            Skeleton.Module.Test.LoremIpsum loremIpsum = new Skeleton.Module.Test.LoremIpsum();
            for (int i = 0; i < howMany; i++)
            {
                // Each record gets a fresh random Guid key. Its text comes from NextLoremIpsum,
                // called with counts 2 and 1 for the short strings and 50 and 60 for the two
                // memos.
                list.Add(new DataTestContract()
                {
                    Key = Guid.NewGuid(),
                    String1 = loremIpsum.NextLoremIpsum(2),
                    String2 = loremIpsum.NextLoremIpsum(1),
                    String3 = loremIpsum.NextLoremIpsum(1),
                    String4 = loremIpsum.NextLoremIpsum(1),
                    String5 = loremIpsum.NextLoremIpsum(1),
                    Memo1 = loremIpsum.NextLoremIpsum(50),
                    Memo2 = loremIpsum.NextLoremIpsum(60)
                });
            }
            return list;
        }
    }
}
