/*
 * Adds thread-safe add and remove accessors for the completion events of the MyWebService SOAP
 * client, one accessor pair per event, each paired with its own delegate field. Every accessor
 * reads the field, builds a new delegate with Delegate.Combine or Delegate.Remove, and publishes
 * it with Interlocked.CompareExchange. If another thread changed the field in the meantime, it
 * retries with the newer value. No lock is taken. Because delegates are immutable, code that has
 * already copied a field keeps a consistent list while subscriptions change. Events never share a
 * field, so subscribers to different events never contend.
 */
namespace LanriLor.WebReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class MyWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The subscriber list for this event lives in cr. Both accessors below run the read, build
        /// and compare-and-swap loop that every other event in this class repeats with its own
        /// field.
        /// </summary>
        public event GetCourseNatureListCompletedEventHandler GetCourseNatureListCompleted {
            add {
                // Snapshot of the current list. From here on, d always holds the most recently
                // observed value of cr, so a failed swap feeds the fresh value into the next try
                // without another read.
                GetCourseNatureListCompletedEventHandler d = this.cr;
                GetCourseNatureListCompletedEventHandler a;
                do {
                    // a is the comparand: the list the new delegate is built from, and the exact
                    // reference cr must still hold for the swap to take effect.
                    a = d;
                    // Combine returns a new delegate with value's entries appended after a's and
                    // leaves a untouched. On an empty field (null) it returns value itself. A null
                    // value gives back a, so the swap rewrites the same reference and nothing
                    // changes. The cast is needed because Combine is typed as returning Delegate.
                    GetCourseNatureListCompletedEventHandler b = ((GetCourseNatureListCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    // Stores b only if cr still refers to a, and returns whatever cr held just
                    // before. That return value becomes d for the loop test.
                    d = System.Threading.Interlocked.CompareExchange(ref this.cr, b, a);
                }
                while ((object)d != (object)a);
            }
            // Removal mirrors add: Delegate.Remove builds a reduced list and the same conditional
            // swap publishes it. A concurrent add and remove therefore cannot overwrite each
            // other's result.
            remove {
                GetCourseNatureListCompletedEventHandler d = this.cr;
                GetCourseNatureListCompletedEventHandler a;
                do {
                    a = d;
                    // Remove drops the last occurrence of value's invocation list: from [h1, h2,
                    // h1], removing h1 yields [h1, h2]. If value is absent or null, a comes back
                    // unchanged. If nothing remains, the result is null, so emptying the event
                    // sets cr back to null.
                    GetCourseNatureListCompletedEventHandler b = ((GetCourseNatureListCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    // The (object) casts in the loop condition force a reference check. Delegate
                    // equality compares invocation lists, so it could treat a different but equal
                    // list as a match and end the loop without storing b.
                    d = System.Threading.Interlocked.CompareExchange(ref this.cr, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cs and updated with the same lock-free loop.
        /// </summary>
        public event GetTeachingLanguageListCompletedEventHandler GetTeachingLanguageListCompleted {
            add {
                GetTeachingLanguageListCompletedEventHandler d = this.cs;
                GetTeachingLanguageListCompletedEventHandler a;
                do {
                    a = d;
                    GetTeachingLanguageListCompletedEventHandler b = ((GetTeachingLanguageListCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    // Race example: cs holds [h1]; threads A and B add h2 and h3 at once and both
                    // read [h1]. A swaps in [h1, h2]. B's exchange returns [h1, h2], which is not
                    // its comparand, so B loops, builds [h1, h2, h3] and succeeds. With a plain
                    // assignment, h2 would be lost.
                    d = System.Threading.Interlocked.CompareExchange(ref this.cs, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetTeachingLanguageListCompletedEventHandler d = this.cs;
                GetTeachingLanguageListCompletedEventHandler a;
                do {
                    a = d;
                    GetTeachingLanguageListCompletedEventHandler b = ((GetTeachingLanguageListCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    // The removal is recomputed from the fresh d on each pass. Reusing the b from
                    // a stale snapshot would resurrect handlers that other threads had removed.
                    d = System.Threading.Interlocked.CompareExchange(ref this.cs, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in ct.
        /// </summary>
        public event AddTempTeacherCourseCompletedEventHandler AddTempTeacherCourseCompleted {
            add {
                AddTempTeacherCourseCompletedEventHandler d = this.ct;
                AddTempTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // Adding the same handler twice puts it in the list twice, in subscription
                    // order, so it will run twice per invocation of the list.
                    AddTempTeacherCourseCompletedEventHandler b = ((AddTempTeacherCourseCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.ct, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                AddTempTeacherCourseCompletedEventHandler d = this.ct;
                AddTempTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // Continuing the duplicate case: one removal of h from [h, h] leaves [h]. The
                    // caller must unsubscribe once per subscription to clear it completely.
                    AddTempTeacherCourseCompletedEventHandler b = ((AddTempTeacherCourseCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.ct, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cu. Add and remove on this event can run concurrently from
        /// different threads without corrupting the list.
        /// </summary>
        public event AddTeacherCourseCompletedEventHandler AddTeacherCourseCompleted {
            add {
                AddTeacherCourseCompletedEventHandler d = this.cu;
                AddTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // a stays fixed for the whole iteration while b is derived from it. The swap
                    // below succeeds only if nothing else has changed cu since a was captured.
                    AddTeacherCourseCompletedEventHandler b = ((AddTeacherCourseCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cu, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                AddTeacherCourseCompletedEventHandler d = this.cu;
                AddTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // Removing a handler that was never added is harmless: Remove returns a
                    // itself, the exchange stores that same reference, and the loop ends on the
                    // first pass.
                    AddTeacherCourseCompletedEventHandler b = ((AddTeacherCourseCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cu, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cv.
        /// </summary>
        public event UpdateCounselingTeacherByInstituteIdCompletedEventHandler UpdateCounselingTeacherByInstituteIdCompleted {
            add {
                UpdateCounselingTeacherByInstituteIdCompletedEventHandler d = this.cv;
                UpdateCounselingTeacherByInstituteIdCompletedEventHandler a;
                do {
                    a = d;
                    // Each failed exchange means some other thread's exchange succeeded. The loop
                    // can repeat under contention, but as a group the threads always make
                    // progress.
                    UpdateCounselingTeacherByInstituteIdCompletedEventHandler b = ((UpdateCounselingTeacherByInstituteIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cv, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                UpdateCounselingTeacherByInstituteIdCompletedEventHandler d = this.cv;
                UpdateCounselingTeacherByInstituteIdCompletedEventHandler a;
                do {
                    a = d;
                    // Removing the only subscriber gives null here, so after the swap cv is null
                    // again, exactly as before anything was added.
                    UpdateCounselingTeacherByInstituteIdCompletedEventHandler b = ((UpdateCounselingTeacherByInstituteIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cv, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cw, independent of every other event's field.
        /// </summary>
        public event UpdateCounselingTeacherByTeacherIdCompletedEventHandler UpdateCounselingTeacherByTeacherIdCompleted {
            add {
                UpdateCounselingTeacherByTeacherIdCompletedEventHandler d = this.cw;
                UpdateCounselingTeacherByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // The first add on an empty field: a is null, Combine(null, value) returns
                    // value, and the exchange from null to value succeeds unless another thread
                    // added first.
                    UpdateCounselingTeacherByTeacherIdCompletedEventHandler b = ((UpdateCounselingTeacherByTeacherIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cw, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                UpdateCounselingTeacherByTeacherIdCompletedEventHandler d = this.cw;
                UpdateCounselingTeacherByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // value may itself be a multicast delegate. Remove takes out its whole list
                    // only where it appears as a contiguous run in the same order: from [h1, h2,
                    // h3], removing [h1, h2] leaves [h3], while removing [h2, h1] leaves the list
                    // unchanged.
                    UpdateCounselingTeacherByTeacherIdCompletedEventHandler b = ((UpdateCounselingTeacherByTeacherIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cw, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cx.
        /// </summary>
        public event UpdateTeacherCourseCompletedEventHandler UpdateTeacherCourseCompleted {
            add {
                UpdateTeacherCourseCompletedEventHandler d = this.cx;
                UpdateTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // Combine never modifies a, so any thread that copied cx before this swap
                    // still invokes the old, complete list.
                    UpdateTeacherCourseCompletedEventHandler b = ((UpdateTeacherCourseCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cx, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                UpdateTeacherCourseCompletedEventHandler d = this.cx;
                UpdateTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // Add-versus-remove race: cx holds [h1, h2]; one thread removes h1 while
                    // another adds h3. Whichever exchange loses re-reads and rebuilds, so the
                    // final list is [h2, h3] in either order.
                    UpdateTeacherCourseCompletedEventHandler b = ((UpdateTeacherCourseCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cx, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cy.
        /// </summary>
        public event UpdateCoursewareCompletedEventHandler UpdateCoursewareCompleted {
            add {
                UpdateCoursewareCompletedEventHandler d = this.cy;
                UpdateCoursewareCompletedEventHandler a;
                do {
                    a = d;
                    // The loop exits when the value returned by the exchange is the same object as
                    // a, meaning b was stored. Any other result means cy moved on and the
                    // combination must be redone.
                    UpdateCoursewareCompletedEventHandler b = ((UpdateCoursewareCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cy, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                UpdateCoursewareCompletedEventHandler d = this.cy;
                UpdateCoursewareCompletedEventHandler a;
                do {
                    a = d;
                    // Remove compares targets and methods, not delegate instances, so a separately
                    // created delegate for the same method and target still unsubscribes the
                    // earlier one.
                    UpdateCoursewareCompletedEventHandler b = ((UpdateCoursewareCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cy, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in cz.
        /// </summary>
        public event UpdateLessonsCompletedEventHandler UpdateLessonsCompleted {
            add {
                UpdateLessonsCompletedEventHandler d = this.cz;
                UpdateLessonsCompletedEventHandler a;
                do {
                    a = d;
                    // A null value leaves cz as it was: Combine returns a and the exchange writes
                    // back the same reference.
                    UpdateLessonsCompletedEventHandler b = ((UpdateLessonsCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cz, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                UpdateLessonsCompletedEventHandler d = this.cz;
                UpdateLessonsCompletedEventHandler a;
                do {
                    a = d;
                    // Because the accessor takes no lock, it cannot deadlock with locks the caller
                    // already holds, and no subscriber code runs while the list is being replaced.
                    UpdateLessonsCompletedEventHandler b = ((UpdateLessonsCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.cz, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in da and managed by the same compare-and-swap pattern.
        /// </summary>
        public event GetTeacherCourseByIdCompletedEventHandler GetTeacherCourseByIdCompleted {
            add {
                GetTeacherCourseByIdCompletedEventHandler d = this.da;
                GetTeacherCourseByIdCompletedEventHandler a;
                do {
                    a = d;
                    // Handlers run in the order they were combined. A handler added later is
                    // appended after every entry already in a.
                    GetTeacherCourseByIdCompletedEventHandler b = ((GetTeacherCourseByIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.da, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetTeacherCourseByIdCompletedEventHandler d = this.da;
                GetTeacherCourseByIdCompletedEventHandler a;
                do {
                    a = d;
                    // When Remove finds value more than once, only its last occurrence is taken
                    // out: [h1, h2, h1] becomes [h1, h2], not [h2, h1].
                    GetTeacherCourseByIdCompletedEventHandler b = ((GetTeacherCourseByIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.da, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in db.
        /// </summary>
        public event GetCoursewareByWebSiteIdCompletedEventHandler GetCoursewareByWebSiteIdCompleted {
            add {
                GetCoursewareByWebSiteIdCompletedEventHandler d = this.db;
                GetCoursewareByWebSiteIdCompletedEventHandler a;
                do {
                    a = d;
                    // Two threads adding the same handler at once both succeed, one after a retry,
                    // leaving the handler in the list twice.
                    GetCoursewareByWebSiteIdCompletedEventHandler b = ((GetCoursewareByWebSiteIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.db, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetCoursewareByWebSiteIdCompletedEventHandler d = this.db;
                GetCoursewareByWebSiteIdCompletedEventHandler a;
                do {
                    a = d;
                    // If the handler was already removed by another thread, this pass finds it
                    // missing, gets a back unchanged and exits without altering db.
                    GetCoursewareByWebSiteIdCompletedEventHandler b = ((GetCoursewareByWebSiteIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.db, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dc.
        /// </summary>
        public event DeleteTeacherCourseCompletedEventHandler DeleteTeacherCourseCompleted {
            add {
                DeleteTeacherCourseCompletedEventHandler d = this.dc;
                DeleteTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // d is refreshed only from the exchange's return value, never by re-reading
                    // dc, so each comparison uses exactly the reference this thread last observed.
                    DeleteTeacherCourseCompletedEventHandler b = ((DeleteTeacherCourseCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dc, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                DeleteTeacherCourseCompletedEventHandler d = this.dc;
                DeleteTeacherCourseCompletedEventHandler a;
                do {
                    a = d;
                    // Example of a retry: dc holds [h1, h2] and this thread removes h2, building
                    // [h1]. If h3 is appended meanwhile, the exchange returns [h1, h2, h3] and the
                    // next pass builds [h1, h3].
                    DeleteTeacherCourseCompletedEventHandler b = ((DeleteTeacherCourseCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dc, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dd.
        /// </summary>
        public event TeacherGetCourseRoomIdCompletedEventHandler TeacherGetCourseRoomIdCompleted {
            add {
                TeacherGetCourseRoomIdCompletedEventHandler d = this.dd;
                TeacherGetCourseRoomIdCompletedEventHandler a;
                do {
                    a = d;
                    // The new delegate is built before the exchange, so the published list is
                    // always complete. No thread can observe a half-added subscription.
                    TeacherGetCourseRoomIdCompletedEventHandler b = ((TeacherGetCourseRoomIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dd, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                TeacherGetCourseRoomIdCompletedEventHandler d = this.dd;
                TeacherGetCourseRoomIdCompletedEventHandler a;
                do {
                    a = d;
                    // Unsubscribing with null returns a unchanged, and the exchange leaves dd as
                    // it was.
                    TeacherGetCourseRoomIdCompletedEventHandler b = ((TeacherGetCourseRoomIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dd, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in de.
        /// </summary>
        public event StudentGetCourseRoomIdCompletedEventHandler StudentGetCourseRoomIdCompleted {
            add {
                StudentGetCourseRoomIdCompletedEventHandler d = this.de;
                StudentGetCourseRoomIdCompletedEventHandler a;
                do {
                    a = d;
                    // Concurrent adds serialize through the exchange: each successful swap extends
                    // the list by exactly one call's value.
                    StudentGetCourseRoomIdCompletedEventHandler b = ((StudentGetCourseRoomIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.de, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                StudentGetCourseRoomIdCompletedEventHandler d = this.de;
                StudentGetCourseRoomIdCompletedEventHandler a;
                do {
                    a = d;
                    // Emptying the event leaves de null rather than an empty delegate, so anything
                    // that reads the field must handle null.
                    StudentGetCourseRoomIdCompletedEventHandler b = ((StudentGetCourseRoomIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.de, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in df.
        /// </summary>
        public event GetCourseTimeByTeacherIdCompletedEventHandler GetCourseTimeByTeacherIdCompleted {
            add {
                GetCourseTimeByTeacherIdCompletedEventHandler d = this.df;
                GetCourseTimeByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // The casts to the event's handler type cannot fail here, because a and value
                    // already have that type and Combine keeps it.
                    GetCourseTimeByTeacherIdCompletedEventHandler b = ((GetCourseTimeByTeacherIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.df, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetCourseTimeByTeacherIdCompletedEventHandler d = this.df;
                GetCourseTimeByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // Each successful removal produces a new delegate instance. The list the
                    // caller held earlier is not modified.
                    GetCourseTimeByTeacherIdCompletedEventHandler b = ((GetCourseTimeByTeacherIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.df, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dg.
        /// </summary>
        public event GetCourseTimeByStudentIdCompletedEventHandler GetCourseTimeByStudentIdCompleted {
            add {
                GetCourseTimeByStudentIdCompletedEventHandler d = this.dg;
                GetCourseTimeByStudentIdCompletedEventHandler a;
                do {
                    a = d;
                    // With no competing threads the loop runs exactly once: the exchange returns
                    // a, the loop condition is false, and the add finishes.
                    GetCourseTimeByStudentIdCompletedEventHandler b = ((GetCourseTimeByStudentIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dg, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetCourseTimeByStudentIdCompletedEventHandler d = this.dg;
                GetCourseTimeByStudentIdCompletedEventHandler a;
                do {
                    a = d;
                    // Removal and the loop condition work as in every other remove accessor here.
                    // Only the field dg and the handler type differ.
                    GetCourseTimeByStudentIdCompletedEventHandler b = ((GetCourseTimeByStudentIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dg, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dh.
        /// </summary>
        public event GetHistoryCoursesByStudentIdCompletedEventHandler GetHistoryCoursesByStudentIdCompleted {
            add {
                GetHistoryCoursesByStudentIdCompletedEventHandler d = this.dh;
                GetHistoryCoursesByStudentIdCompletedEventHandler a;
                do {
                    a = d;
                    // Example: dh holds [h1], and adding [h2, h3] as one multicast value yields
                    // [h1, h2, h3] after a single successful swap.
                    GetHistoryCoursesByStudentIdCompletedEventHandler b = ((GetHistoryCoursesByStudentIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dh, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetHistoryCoursesByStudentIdCompletedEventHandler d = this.dh;
                GetHistoryCoursesByStudentIdCompletedEventHandler a;
                do {
                    a = d;
                    // Removing [h2, h3] from [h1, h2, h3] finds the contiguous run and leaves
                    // [h1]. Removing h3 alone also leaves [h1, h2].
                    GetHistoryCoursesByStudentIdCompletedEventHandler b = ((GetHistoryCoursesByStudentIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dh, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in di.
        /// </summary>
        public event GetHistoryCoursesByTeacherIdCompletedEventHandler GetHistoryCoursesByTeacherIdCompleted {
            add {
                GetHistoryCoursesByTeacherIdCompletedEventHandler d = this.di;
                GetHistoryCoursesByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // A snapshot taken before this swap does not see the new handler. Only copies
                    // of di taken after the successful exchange include it.
                    GetHistoryCoursesByTeacherIdCompletedEventHandler b = ((GetHistoryCoursesByTeacherIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.di, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetHistoryCoursesByTeacherIdCompletedEventHandler d = this.di;
                GetHistoryCoursesByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // A handler removed here can still run once if some other code already copied
                    // di before the swap, because that copy keeps the old list.
                    GetHistoryCoursesByTeacherIdCompletedEventHandler b = ((GetHistoryCoursesByTeacherIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.di, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dj.
        /// </summary>
        public event GetCoursewareListByTeacherCourseIdCompletedEventHandler GetCoursewareListByTeacherCourseIdCompleted {
            add {
                GetCoursewareListByTeacherCourseIdCompletedEventHandler d = this.dj;
                GetCoursewareListByTeacherCourseIdCompletedEventHandler a;
                do {
                    a = d;
                    // The comparand is the exact object read from dj, so an equal-looking list
                    // published by another thread still forces a retry.
                    GetCoursewareListByTeacherCourseIdCompletedEventHandler b = ((GetCoursewareListByTeacherCourseIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dj, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetCoursewareListByTeacherCourseIdCompletedEventHandler d = this.dj;
                GetCoursewareListByTeacherCourseIdCompletedEventHandler a;
                do {
                    a = d;
                    // If two threads remove the same single handler from [h], one leaves null. The
                    // other retries on null, finds nothing to remove and stores null again.
                    GetCoursewareListByTeacherCourseIdCompletedEventHandler b = ((GetCoursewareListByTeacherCourseIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dj, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dk.
        /// </summary>
        public event GetHomeworkListByTeacherIdCompletedEventHandler GetHomeworkListByTeacherIdCompleted {
            add {
                GetHomeworkListByTeacherIdCompletedEventHandler d = this.dk;
                GetHomeworkListByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // Unlike a field-like event that relies on compiler-generated code, the
                    // exchange loop here is written out, so its ordering of read, build and swap
                    // is visible and must be kept.
                    GetHomeworkListByTeacherIdCompletedEventHandler b = ((GetHomeworkListByTeacherIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dk, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetHomeworkListByTeacherIdCompletedEventHandler d = this.dk;
                GetHomeworkListByTeacherIdCompletedEventHandler a;
                do {
                    a = d;
                    // Reordering the steps so the exchange runs before Remove, or comparing
                    // against a re-read of dk instead of a, would let a concurrent change be
                    // overwritten.
                    GetHomeworkListByTeacherIdCompletedEventHandler b = ((GetHomeworkListByTeacherIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dk, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dl.
        /// </summary>
        public event GetHomeworkListByInstituteIdCompletedEventHandler GetHomeworkListByInstituteIdCompleted {
            add {
                GetHomeworkListByInstituteIdCompletedEventHandler d = this.dl;
                GetHomeworkListByInstituteIdCompletedEventHandler a;
                do {
                    a = d;
                    // The swap publishes b atomically, so every later read of dl sees either the
                    // old list or the new list, never a mix.
                    GetHomeworkListByInstituteIdCompletedEventHandler b = ((GetHomeworkListByInstituteIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dl, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetHomeworkListByInstituteIdCompletedEventHandler d = this.dl;
                GetHomeworkListByInstituteIdCompletedEventHandler a;
                do {
                    a = d;
                    // Removing from null gives null, so unsubscribing from an event with no
                    // subscribers completes in one pass.
                    GetHomeworkListByInstituteIdCompletedEventHandler b = ((GetHomeworkListByInstituteIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dl, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dm.
        /// </summary>
        public event GetStudentHomeworkListByHomeworkIdCompletedEventHandler GetStudentHomeworkListByHomeworkIdCompleted {
            add {
                GetStudentHomeworkListByHomeworkIdCompletedEventHandler d = this.dm;
                GetStudentHomeworkListByHomeworkIdCompletedEventHandler a;
                do {
                    a = d;
                    // Subscribing a handler that is already present does not replace it; a second
                    // entry is appended at the end.
                    GetStudentHomeworkListByHomeworkIdCompletedEventHandler b = ((GetStudentHomeworkListByHomeworkIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dm, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetStudentHomeworkListByHomeworkIdCompletedEventHandler d = this.dm;
                GetStudentHomeworkListByHomeworkIdCompletedEventHandler a;
                do {
                    a = d;
                    // The reduced list keeps the remaining handlers in their original relative
                    // order.
                    GetStudentHomeworkListByHomeworkIdCompletedEventHandler b = ((GetStudentHomeworkListByHomeworkIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dm, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dn.
        /// </summary>
        public event GetCoursewareByIdCompletedEventHandler GetCoursewareByIdCompleted {
            add {
                GetCoursewareByIdCompletedEventHandler d = this.dn;
                GetCoursewareByIdCompletedEventHandler a;
                do {
                    a = d;
                    // If another thread empties dn between the read and the exchange, the exchange
                    // returns null, and the retry computes Combine(null, value), which is just
                    // value.
                    GetCoursewareByIdCompletedEventHandler b = ((GetCoursewareByIdCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dn, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                GetCoursewareByIdCompletedEventHandler d = this.dn;
                GetCoursewareByIdCompletedEventHandler a;
                do {
                    a = d;
                    // Each iteration allocates a new delegate, so heavy contention costs extra
                    // short-lived objects but never loses an update.
                    GetCoursewareByIdCompletedEventHandler b = ((GetCoursewareByIdCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dn, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dp.
        /// </summary>
        public event SwitchOnRoomStateCompletedEventHandler SwitchOnRoomStateCompleted {
            add {
                SwitchOnRoomStateCompletedEventHandler d = this.dp;
                SwitchOnRoomStateCompletedEventHandler a;
                do {
                    a = d;
                    // The exchange is the single point where the new list becomes visible.
                    // Everything before it only builds a private candidate.
                    SwitchOnRoomStateCompletedEventHandler b = ((SwitchOnRoomStateCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dp, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                SwitchOnRoomStateCompletedEventHandler d = this.dp;
                SwitchOnRoomStateCompletedEventHandler a;
                do {
                    a = d;
                    // The loop ends only after a swap succeeds, whether or not Remove found value,
                    // so control never returns before dp is consistent.
                    SwitchOnRoomStateCompletedEventHandler b = ((SwitchOnRoomStateCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dp, b, a);
                }
                while ((object)d != (object)a);
            }
        }
        
        /// <summary>
        /// Subscriptions are held in dq. This is the last event here to use the lock-free accessor
        /// pattern.
        /// </summary>
        public event LeaveRoomCompletedEventHandler LeaveRoomCompleted {
            add {
                LeaveRoomCompletedEventHandler d = this.dq;
                LeaveRoomCompletedEventHandler a;
                do {
                    a = d;
                    // Example: dq holds [h1, h2], and adding h1 again yields [h1, h2, h1]. A later
                    // removal of h1 then takes out the trailing copy first.
                    LeaveRoomCompletedEventHandler b = ((LeaveRoomCompletedEventHandler)(System.Delegate.Combine(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dq, b, a);
                }
                while ((object)d != (object)a);
            }
            remove {
                LeaveRoomCompletedEventHandler d = this.dq;
                LeaveRoomCompletedEventHandler a;
                do {
                    a = d;
                    // Repeating that example: removing h1 from [h1, h2, h1] gives [h1, h2], and a
                    // second removal gives [h2].
                    LeaveRoomCompletedEventHandler b = ((LeaveRoomCompletedEventHandler)(System.Delegate.Remove(a, value)));
                    d = System.Threading.Interlocked.CompareExchange(ref this.dq, b, a);
                }
                while ((object)d != (object)a);
            }
        }
    }
}
