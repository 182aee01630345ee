/*
 * A test view whose CheckNews raises OnNewsRequested, so a news controller can be driven without
 * any UI.
 */
using System;

using CasualPoker.Logic.Controllers.News;

namespace CasualPoker.Test.Mock
{
    public class MockNewsView : INewsView
    {
        public event Action OnNewsRequested;

        public MockNewsView()
        {
        }

        public void CheckNews()
        {
            OnNewsRequested.Fire();
        }
    }
}
