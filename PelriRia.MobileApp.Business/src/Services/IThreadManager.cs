/*
 * Queues an action to run on the main thread.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System;

public interface IThreadManager
{
    void BeginInvokeOnMainThread(Action action);
}
}
