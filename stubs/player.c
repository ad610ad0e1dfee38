/* A plain stand-in for the native side of the Unity player that loads UnityProbeDll: it embeds
 * Mono, answers UnityProbe's internal calls from Mono's own GC and runs a managed program.
 * Usage: stubs/player PROGRAM.exe [ARGS] */
#include <locale.h>
#include <stdio.h>
#include <time.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/mono-config.h>
#include <mono/metadata/mono-gc.h>
#include <mono/metadata/profiler.h>

static struct timespec sStart;
static int sWalking;
static int64_t sAliveCount;
static FILE *sDump;

static int count_object(MonoObject *obj, MonoClass *klass, uintptr_t size, uintptr_t num, MonoObject **refs, uintptr_t *offsets, void *data)
{
	/* An object with many references is reported again in chunks, with size 0. */
	if (size == 0)
		return 0;
	sAliveCount++;
	if (sDump)
		fprintf(sDump, "%s.%s %lu\n", mono_class_get_namespace(klass), mono_class_get_name(klass), (unsigned long)size);
	return 0;
}

static void gc_event(MonoProfiler *prof, MonoProfilerGCEvent event, uint32_t generation, mono_bool is_serial)
{
	if (sWalking && event == MONO_GC_EVENT_PRE_START_WORLD)
		mono_gc_walk_heap(0, count_object, NULL);
}

static int64_t walk_alive_objects(FILE *dump)
{
	sDump = dump;
	sAliveCount = 0;
	sWalking = 1;
	mono_gc_collect(mono_gc_max_generation());
	sWalking = 0;
	return sAliveCount;
}

static int64_t GetTime(void)
{
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	return now.tv_sec - sStart.tv_sec - (now.tv_nsec < sStart.tv_nsec);
}

static void DumpAliveObjects(void)
{
	FILE *dump = fopen("AliveObjects.txt", "w");
	if (!dump)
		return;
	walk_alive_objects(dump);
	fclose(dump);
}

static int64_t GetAliveObjectCount(void)
{
	return walk_alive_objects(NULL);
}

static int64_t GetMonoHeapUsedSizeLong(void)
{
	return mono_gc_get_used_size();
}

static int64_t GetMonoHeapReservedSizeLong(void)
{
	return mono_gc_get_heap_size();
}

int main(int argc, char **argv)
{
	if (argc < 2) {
		fprintf(stderr, "usage: %s PROGRAM.exe [ARGS]\n", argv[0]);
		return 2;
	}
	clock_gettime(CLOCK_MONOTONIC, &sStart);
	setlocale(LC_ALL, "");
	mono_config_parse(NULL);
	MonoDomain *domain = mono_jit_init(argv[1]);
	mono_profiler_set_gc_event_callback(mono_profiler_create(NULL), gc_event);
	mono_add_internal_call("UnityProbeDll.UnityProbe::GetTime", GetTime);
	mono_add_internal_call("UnityProbeDll.UnityProbe::DumpAliveObjects", DumpAliveObjects);
	mono_add_internal_call("UnityProbeDll.UnityProbe::GetAliveObjectCount", GetAliveObjectCount);
	mono_add_internal_call("UnityProbeDll.UnityProbe::GetMonoHeapUsedSizeLong", GetMonoHeapUsedSizeLong);
	mono_add_internal_call("UnityProbeDll.UnityProbe::GetMonoHeapReservedSizeLong", GetMonoHeapReservedSizeLong);
	MonoAssembly *assembly = mono_domain_assembly_open(domain, argv[1]);
	if (!assembly)
		return 1;
	int code = mono_jit_exec(domain, assembly, argc - 1, argv + 1);
	mono_jit_cleanup(domain);
	return code;
}
