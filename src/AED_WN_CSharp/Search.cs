/*
 * Runs the searches over the WordNet database files (index.*, data.*, sentidx.vrb, sents.vrb in the
 * dict folder). findtheinfo returns one FindInfo per sense of the word, filled the way WordNet's
 * formatters read it; is_defined returns the mask of the searches the database has for the word.
 * The files stay open once opened, and one lock serialises all searches over them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static AED_WN_CSharp.WordNet;
using static wnglobal_stat.wnglobal;

namespace AED_WN_CSharp
{
    public static class Search
    {
        // Adjective synset types (Synset_Text.sstype); DIRECT_ANT and INDIRECT_ANT are also TraceAdjAnt.ant_type.
        private const int DIRECT_ANT = 1, INDIRECT_ANT = 2, PERTAINYM = 3;
        private static readonly string[] holomero = { "MEMBER OF: ", "SUBSTANCE OF: ", "PART OF: ", "HAS MEMBER: ", "HAS SUBSTANCE: ", "HAS PART: " };
        private static readonly string[] classif = { "TOPIC", "USAGE", "REGION" };

        private static readonly object sync = new object();
        private static readonly Dictionary<string, Stream> files = new Dictionary<string, Stream>();

        private static Stream file(string name)
        {
            if (!files.TryGetValue(name, out Stream s))
                files[name] = s = wnutil.fopen(name).Result;
            return s;
        }

        private static int getpos(string s)
        {
            return s[0] == 'n' ? NOUN : s[0] == 'v' ? VERB : s[0] == 'r' ? ADV : ADJ;
        }

        // Cuts an adjective marker such as "(a)" off a word.
        private static string deadjify(string word)
        {
            int p = word.IndexOf('(');
            return p > 0 ? word.Substring(0, p) : word;
        }

        private static Index? index_lookup(string word, int dbase)
        {
            string line = binsrch.bin_search(word, file(INDEXFILE + partnames[dbase]), out long off);
            if (line == null)
                return null;
            string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Index idx = new Index { idxoffset = off, wd = t[0], pos = t[1], sense_cnt = int.Parse(t[2]), ptruse_cnt = int.Parse(t[3]) };
            idx.ptruse = t.Skip(4).Take(idx.ptruse_cnt).Select(p => Array.IndexOf(ptrtyp, p)).ToList();
            int n = 4 + idx.ptruse_cnt;
            idx.off_cnt = int.Parse(t[n]);
            idx.tagged_cnt = int.Parse(t[n + 1]);
            idx.offset = t.Skip(n + 2).Take(idx.off_cnt).Select(long.Parse).ToList();
            return idx;
        }

        // The index entries of the word's spellings: as given, with '_' and '-' swapped either way,
        // without '_' and '-', and without '.'.
        private static List<Index> getindex(string searchstr, int dbase)
        {
            string s = wnutil.strToLower(searchstr);
            string[] forms = { s, s.Replace('_', '-'), s.Replace('-', '_'), s.Replace("_", "").Replace("-", ""), s.Replace(".", "") };
            List<Index> list = new List<Index>();
            for (int i = 0; i < MAX_FORMS; i++)
                if (forms[i].Length > 0 && (i == 0 || forms[i] != forms[0]) && index_lookup(forms[i], dbase) is Index idx)
                    list.Add(idx);
            return list;
        }

        // Parses the data-file line at offset; whichword is the 1-based position of word, or 0.
        private static Synset_Text read_synset(int dbase, long offset, string word)
        {
            string line = binsrch.read_index(offset, file(DATAFILE + partnames[dbase]));
            line = line.Substring(0, line.IndexOf('\n'));
            int gloss = line.IndexOf(" | ");
            string[] t = (gloss < 0 ? line : line.Substring(0, gloss)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Synset_Text s = new Synset_Text
            {
                hereiam = long.Parse(t[0]), fnum = int.Parse(t[1]), pos = t[2], wcount = Convert.ToInt32(t[3], 16),
                words = new List<string>(), lexid = new List<int>(), wnsns = new List<int>(), ptrtyp = new List<int>(), ptroff = new List<long>(),
                ppos = new List<int>(), pto = new List<int>(), pfrm = new List<int>(), frmid = new List<int>(), frmto = new List<int>(),
                defn = gloss < 0 ? null : "(" + line.Substring(gloss + 3).Trim() + ")",
                sstype = t[2] == "s" ? INDIRECT_ANT : 0
            };
            int n = 4;
            for (int i = 0; i < s.wcount; i++, n += 2)
            {
                s.words.Add(t[n]);
                s.lexid.Add(Convert.ToInt32(t[n + 1], 16));
                if (word == deadjify(t[n]).ToLowerInvariant())
                    s.whichword = i + 1;
            }
            s.ptrcount = int.Parse(t[n++]);
            bool foundpert = false;
            for (int i = 0; i < s.ptrcount; i++, n += 4)
            {
                s.ptrtyp.Add(Array.IndexOf(ptrtyp, t[n]));
                if (dbase == ADJ && s.sstype == 0)
                {
                    if (s.ptrtyp[i] == ANTPTR)
                        s.sstype = DIRECT_ANT;
                    else if (s.ptrtyp[i] == PERTPTR)
                        foundpert = true;
                }
                s.ptroff.Add(long.Parse(t[n + 1]));
                s.ppos.Add(getpos(t[n + 2]));
                s.pfrm.Add(Convert.ToInt32(t[n + 3].Substring(0, 2), 16));
                s.pto.Add(Convert.ToInt32(t[n + 3].Substring(2, 2), 16));
            }
            if (dbase == ADJ && s.sstype == 0 && foundpert)
                s.sstype = PERTAINYM;
            if (dbase == VERB)
            {
                s.fcount = int.Parse(t[n++]);
                for (int i = 0; i < s.fcount; i++, n += 3)
                {
                    s.frmid.Add(int.Parse(t[n + 1]));
                    s.frmto.Add(Convert.ToInt32(t[n + 2], 16));
                }
            }
            return s;
        }

        // The sense number of the synset's word wdnum (1-based) in its index entry, 0 if not found.
        private static int getsearchsense(Synset_Text s, int wdnum)
        {
            Index? idx = index_lookup(deadjify(s.words[wdnum - 1]).ToLowerInvariant(), getpos(s.pos));
            return idx == null ? 0 : idx.Value.offset.IndexOf(s.hereiam) + 1;
        }

        private static string word(Synset_Text s, int i)
        {
            return deadjify(s.words[i]).Replace('_', ' ');
        }

        // The synset's words (only word wdnum when it is nonzero) with its offset.
        private static SynsetOutputData output(Synset_Text s, int wdnum = 0)
        {
            SynsetOutputData o = new SynsetOutputData { file_offset = s.hereiam };
            for (int i = 0; i < s.wcount; i++)
                if (wdnum == 0 || wdnum == i + 1)
                    o.words.Add(word(s, i));
            return o;
        }

        // The entry's depth is its level in the tree, 1 for a synset pointed to directly, also when
        // the trace does not recurse (depth 0).
        private static void add(List<TracePtrs> list, string prefix, SynsetOutputData o, int depth)
        {
            TracePtrs t = new TracePtrs { prefix = prefix };
            t.synset_output_data.Add(o);
            t.depth.Add(Math.Max(depth, 1));
            list.Add(t);
        }

        // One entry per synset reached through ptrtyp pointers; with a nonzero depth the pointers
        // are followed recursively, each entry keeping its depth. A pertainym or participle pointing
        // to one word gives an entry with that word (the heading), one with its whole synset and
        // then that synset's hypernyms. A noun, verb or adverb antonym gives the word and its antonym.
        private static void traceptrs(Synset_Text s, int ptrtyp, int dbase, int depth, List<TracePtrs> list)
        {
            for (int i = 0; i < s.ptrcount; i++)
            {
                int t = s.ptrtyp[i];
                if (!((ptrtyp == HYPERPTR && (t == HYPERPTR || t == INSTANCE)) || (ptrtyp == HYPOPTR && (t == HYPOPTR || t == INSTANCES)) ||
                      (t == ptrtyp && (s.pfrm[i] == 0 || s.pfrm[i] == s.whichword))))
                    continue;
                string prefix = "";
                if (t == PERTPTR)
                    prefix = (dbase == ADV ? "Derived from " : "Pertains to ") + partnames[s.ppos[i]];
                else if (t == PPLPTR)
                    prefix = "Participle of verb";
                else if (t >= ISMEMBERPTR && t <= HASPARTPTR)
                    prefix = "   " + holomero[t - ISMEMBERPTR];
                Synset_Text cur = read_synset(s.ppos[i], s.ptroff[i], "");
                if ((ptrtyp == PERTPTR || ptrtyp == PPLPTR) && s.pto[i] != 0)
                {
                    add(list, prefix, output(cur, s.pto[i]), depth);
                    add(list, "", output(cur), depth);
                    if (ptrtyp == PPLPTR || dbase != ADV)
                        traceptrs(cur, HYPERPTR, getpos(cur.pos), 0, list);
                }
                else if (ptrtyp == ANTPTR && dbase != ADJ)
                {
                    SynsetOutputData o = output(s, s.pfrm[i]);
                    o.antonyms.AddRange(output(cur, s.pto[i]).words);
                    add(list, prefix, o, depth);
                }
                else
                    add(list, prefix, output(cur), depth);
                if (depth != 0)
                {
                    if (depth >= MAXDEPTH)
                        depth = -1;  // a cycle: one more level, then stop
                    traceptrs(cur, ptrtyp, getpos(cur.pos), depth + 1, list);
                }
            }
        }

        // One TraceCoordns per hypernym, holding the hypernym and one entry per hyponym of it.
        private static void tracecoords(Synset_Text s, List<TraceCoordns> list)
        {
            for (int i = 0; i < s.ptrcount; i++)
                if ((s.ptrtyp[i] == HYPERPTR || s.ptrtyp[i] == INSTANCE) && (s.pfrm[i] == 0 || s.pfrm[i] == s.whichword))
                {
                    Synset_Text cur = read_synset(s.ppos[i], s.ptroff[i], "");
                    TraceCoordns c = new TraceCoordns { synset_output_data = output(cur) };
                    traceptrs(cur, HYPOPTR, getpos(cur.pos), 0, c.trace_ptrs);
                    list.Add(c);
                }
        }

        // Domains (search CLASSIFICATION) or domain terms (search CLASS), each target synset once.
        private static void traceclassif(Synset_Text s, int search, List<ClassificationData> list)
        {
            List<long> done = new List<long>();
            for (int i = 0; i < s.ptrcount; i++)
            {
                int t = s.ptrtyp[i];
                if (((search == CLASSIFICATION && t >= CLASSIF_START && t <= CLASSIF_END) || (search == CLASS && t >= CLASS_START && t <= CLASS_END))
                    && !done.Contains(s.ptroff[i]))
                {
                    done.Add(s.ptroff[i]);
                    ClassificationData c = new ClassificationData
                    {
                        category_idx = t, category_str = classif[(t - CLASSIF_START) % 3] + (t >= CLASS_START ? " TERM" : ""),
                        word_type_idx = s.ppos[i], word_type_str = partnames[s.ppos[i]]
                    };
                    c.words.AddRange(output(read_synset(s.ppos[i], s.ptroff[i], "")).words);
                    list.Add(c);
                }
            }
        }

        // Derived forms of the searched word: the related word, its part of speech and sense number,
        // and its synset.
        private static void tracenomins(Synset_Text s, List<TraceNomins> list)
        {
            for (int i = 0; i < s.ptrcount; i++)
                if (s.ptrtyp[i] == DERIVATION && s.pfrm[i] == s.whichword)
                {
                    Synset_Text cur = read_synset(s.ppos[i], s.ptroff[i], "");
                    TraceNomins n = new TraceNomins
                    {
                        trace_out_list = output(cur), word_type_idx = s.ppos[i], word_type_str = partnames[s.ppos[i]],
                        related_sense_no = getsearchsense(cur, s.pto[i])
                    };
                    n.word.Add(word(cur, s.pto[i] - 1));
                    list.Add(n);
                }
        }

        // Adjective antonyms. Direct: the searched word, then per antonym its synset followed by
        // the synsets similar to it. Indirect (a satellite): per antonym of the cluster head, the
        // head word it is the antonym of and the antonym synset's words.
        private static void traceadjant(Synset_Text s, List<TraceAdjAnt> list)
        {
            if (s.sstype != DIRECT_ANT && s.sstype != INDIRECT_ANT)
                return;
            TraceAdjAnt r = new TraceAdjAnt { ant_type = s.sstype };
            Synset_Text head = s.sstype == INDIRECT_ANT ? read_synset(ADJ, s.ptroff[s.ptrtyp.IndexOf(SIMPTR)], "") : s;
            for (int i = 0; i < head.ptrcount; i++)
                if (head.ptrtyp[i] == ANTPTR && (r.ant_type == INDIRECT_ANT || head.pfrm[i] == head.whichword))
                {
                    Synset_Text ant = read_synset(ADJ, head.ptroff[i], "");
                    SynsetOutputData o;
                    if (r.ant_type == DIRECT_ANT)
                    {
                        o = output(s, s.whichword);
                        o.antonyms.Add(string.Join(", ", output(ant).words));
                        for (int j = 0; j < ant.ptrcount; j++)
                            if (ant.ptrtyp[j] == SIMPTR)
                                o.antonyms.Add(string.Join(", ", output(read_synset(ADJ, ant.ptroff[j], "")).words));
                    }
                    else
                    {
                        o = output(head, head.pfrm[i]);
                        o.antonyms.AddRange(output(ant).words);
                    }
                    r.ant_out_list.Add(o);
                }
            list.Add(r);
        }

        // Example sentences of the searched word's sense from sentidx.vrb and sents.vrb, or the
        // generic frames of the synset that apply to the word when it has none.
        private static VerbFrames printframe(Synset_Text s)
        {
            VerbFrames v = new VerbFrames();
            int w = Math.Max(s.whichword, 1) - 1;
            string key = string.Format("{0}%{1}:{2:00}:{3:00}::", s.words[w].ToLowerInvariant(), getpos(s.pos), s.fnum, s.lexid[w]);
            string line = binsrch.bin_search(key, file(VRBIDXFILE), out long off);
            if (line != null)
            {
                foreach (string n in line.Substring(line.IndexOf(' ') + 1).Split(','))
                {
                    string ex = binsrch.bin_search(n.Trim(), file(VRBSENTFILE), out off);
                    if (ex != null)
                        v.examples.Add(ex.Substring(ex.IndexOf(' ') + 1).Trim().Replace("%s", word(s, w)));
                }
            }
            else
            {
                for (int i = 0; i < s.fcount; i++)
                    if (s.frmto[i] == s.whichword || s.frmto[i] == 0)
                        v.frames.Add(frametext[s.frmid[i]]);
            }
            return v;
        }

        // Hierarchical meronyms or holonyms: those of the synset, then (for meronyms) those of each
        // hypernym up the tree, cut after the last hypernym that had any.
        private static void partsall(Synset_Text s, int search, List<TracePtrs> list)
        {
            int ptrbase = search == HMERONYM ? HASMEMBERPTR : ISMEMBERPTR;
            for (int i = 0; i < 3; i++)
                traceptrs(s, ptrbase + i, NOUN, 1, list);
            if (search == HMERONYM)
            {
                int last = list.Count;
                traceinherit(s, ptrbase, 1, list, ref last);
            }
        }

        private static void traceinherit(Synset_Text s, int ptrbase, int depth, List<TracePtrs> list, ref int last)
        {
            for (int i = 0; i < s.ptrcount; i++)
                if (s.ptrtyp[i] == HYPERPTR && (s.pfrm[i] == 0 || s.pfrm[i] == s.whichword))
                {
                    Synset_Text cur = read_synset(s.ppos[i], s.ptroff[i], "");
                    add(list, "", output(cur), depth);
                    for (int j = 0; j < 3; j++)
                    {
                        int n = list.Count;
                        traceptrs(cur, ptrbase + j, NOUN, depth, list);
                        if (list.Count > n)
                            last = list.Count;
                    }
                    if (depth >= MAXDEPTH)
                        depth = -1;
                    traceinherit(cur, ptrbase, depth + 1, list, ref last);
                }
            list.RemoveRange(last, list.Count - last);
        }

        /// <summary>
        /// Runs search (a pointer type or search code; negative for a recursive trace) on every sense
        /// of the word in part of speech dbase, or only on sense whichsense, and returns one FindInfo
        /// per sense searched. A word not in the database gives an empty list.
        /// </summary>
        public static List<FindInfo> findtheinfo(string searchstr, int dbase, int search, int whichsense)
        {
            lock (sync)
            {
                List<FindInfo> result = new List<FindInfo>();
                int depth = 0;
                if (search < 0)
                {
                    search = -search;
                    depth = 1;
                }
                List<long> done = new List<long>();
                foreach (Index idx in getindex(searchstr, dbase))
                {
                    for (int sense = 0; sense < idx.off_cnt; sense++)
                    {
                        // a synset already searched under another spelling is skipped
                        if ((whichsense != ALLSENSES && whichsense != sense + 1) || done.Contains(idx.offset[sense]))
                            continue;
                        done.Add(idx.offset[sense]);
                        Synset_Text s = read_synset(dbase, idx.offset[sense], idx.wd);
                        FindInfo info = new FindInfo { off_cnt = idx.off_cnt, offset = s.hereiam };
                        List<TracePtrs> list = new List<TracePtrs>();
                        switch (search)
                        {
                            case ANTPTR:
                                if (dbase == ADJ)
                                    traceadjant(s, info.traceAdjAntList);
                                else
                                    traceptrs(s, ANTPTR, dbase, depth, list);
                                break;
                            case COORDS:
                                info.traceCoordnsList.Add(new List<TraceCoordns>());
                                tracecoords(s, info.traceCoordnsList[0]);
                                break;
                            case FRAMES:
                                info.verbFramesLists.Add(printframe(s));
                                break;
                            case MERONYM:
                            case HOLONYM:
                                for (int i = 0; i < 3; i++)
                                {
                                    traceptrs(s, (search == MERONYM ? HASMEMBERPTR : ISMEMBERPTR) + i, dbase, depth, list);
                                    info.tracePtrsList.Add(list);
                                    list = new List<TracePtrs>();
                                }
                                list = null;
                                break;
                            case HMERONYM:
                            case HHOLONYM:
                                partsall(s, search, list);
                                break;
                            case DERIVATION:
                                tracenomins(s, info.traceNominsList);
                                break;
                            case OVERVIEW:  // the sense's synset with its gloss
                                info.printSnsList.Add(output(s));
                                info.printSnsList[0].definition = s.defn;
                                break;
                            case CLASSIFICATION:
                            case CLASS:
                                traceclassif(s, search, info.classificationList);
                                break;
                            default:
                                traceptrs(s, search, dbase, depth, list);
                                if (dbase == ADJ && (search == SIMPTR || search == SYNS || search == HYPERPTR))
                                {
                                    info.tracePtrsList.Add(list);
                                    list = new List<TracePtrs>();
                                    traceptrs(s, PPLPTR, dbase, depth, list);
                                }
                                break;
                        }
                        if (list != null && (list.Count > 0 || info.tracePtrsList.Count == 0))
                            info.tracePtrsList.Add(list);
                        result.Add(info);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The mask of the searches the database has for the word in part of speech dbase: bit n
        /// set for search code n. 0 when the word is not in that part of speech.
        /// </summary>
        public static uint is_defined(string searchstr, int dbase)
        {
            lock (sync)
            {
                uint retval = 0;
                foreach (Index idx in getindex(searchstr, dbase))
                {
                    retval |= BitMask(SIMPTR) | BitMask(FREQ) | BitMask(SYNS) | BitMask(WNGREP) | BitMask(OVERVIEW);
                    foreach (int p in idx.ptruse)
                    {
                        if (p <= LASTTYPE)
                            retval |= BitMask(p);
                        else if (p == INSTANCE)
                            retval |= BitMask(HYPERPTR);
                        else if (p == INSTANCES)
                            retval |= BitMask(HYPOPTR);
                        if (p == SIMPTR)
                            retval |= BitMask(ANTPTR);
                        if (p >= ISMEMBERPTR && p <= ISPARTPTR)
                            retval |= BitMask(HOLONYM);
                        else if (p >= HASMEMBERPTR && p <= HASPARTPTR)
                            retval |= BitMask(MERONYM);
                    }
                    if (dbase == NOUN)
                    {
                        // inherited meronyms and holonyms: those of the senses' hypernyms
                        foreach (long off in idx.offset)
                        {
                            Synset_Text s = read_synset(NOUN, off, "");
                            for (int j = 0; j < s.ptrcount; j++)
                                if (s.ptrtyp[j] == HYPERPTR)
                                {
                                    List<int> types = read_synset(NOUN, s.ptroff[j], "").ptrtyp;
                                    if (types.Any(t => t >= HASMEMBERPTR && t <= HASPARTPTR))
                                        retval |= BitMask(HMERONYM);
                                    if (types.Any(t => t >= ISMEMBERPTR && t <= ISPARTPTR))
                                        retval |= BitMask(HHOLONYM);
                                }
                        }
                    }
                    if ((dbase == NOUN || dbase == VERB) && (retval & BitMask(HYPERPTR)) != 0)
                        retval |= BitMask(COORDS);
                    if (dbase == VERB)
                        retval |= BitMask(RELATIVES) | BitMask(FRAMES);
                }
                return retval;
            }
        }
    }
}
