/*
 * Event callback with one untyped argument; its name matches System.EventHandler, so IController
 * names it in full.
 */
using System;

namespace MagicFramework.Farmework.Core
{
    public delegate void EventHandler(object arg);
}
